namespace Core
{
    /// <summary>
    /// The program's host: a single instance that runs, or hands over to the running one.
    /// </summary>
    public interface INativeApplication
    {
        bool IsAlreadyRunning();

        void ActivateAndExit();

        void Run(string[] args);
    }
}
