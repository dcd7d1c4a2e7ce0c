using System;

namespace Utils
{
    /// <summary>
    /// A signal without a value.
    /// </summary>
    public class PropertyProxy
    {
        public event Action Fired;

        public void Fire()
        {
            Fired?.Invoke();
        }
    }

    /// <summary>
    /// A value with a change notification; Value asks the Getter where one is set.
    /// </summary>
    public class PropertyProxy<T>
    {
        private T value;

        public event Action<T> Changed;

        public Func<T> Getter { get; set; }

        public T Value => Getter != null ? Getter() : value;

        public void Change(T newValue)
        {
            value = newValue;
            Changed?.Invoke(newValue);
        }
    }

    /// <summary>
    /// A signal whose handler answers; Fire returns that answer.
    /// </summary>
    public class PropertyProxyOut<T>
    {
        public event Func<T> Fired;

        public T Fire()
        {
            return Fired != null ? Fired() : default(T);
        }
    }
}
