using System;
using System.Threading.Tasks;

namespace Utils
{
    public static class AsyncHelpers
    {
        /// <summary>
        /// Runs the task on the thread pool and waits for its result, so no caller's
        /// synchronization context can deadlock it.
        /// </summary>
        public static T RunSync<T>(Func<Task<T>> task)
        {
            return Task.Run(task).GetAwaiter().GetResult();
        }
    }
}
