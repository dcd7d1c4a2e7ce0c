using System;
using System.IO;

namespace Utils
{
    /// <summary>
    /// Thread-safe trace log: lines go to the console and, once enabled, to a file in the given folder.
    /// </summary>
    public static class Logger
    {
        private static readonly object syncRoot = new object();
        private static string logFilePath = null;

        public static void EnableWritingToLocalApplicationData(string directory)
        {
            lock (syncRoot)
            {
                Directory.CreateDirectory(directory);
                logFilePath = Path.Combine(directory, "log.txt");
            }
        }

        public static void Trace(string format, params object[] args) => Write("TRACE", format, args);

        public static void Warn(string format, params object[] args) => Write("WARN", format, args);

        public static void Error(string format, params object[] args) => Write("ERROR", format, args);

        private static void Write(string level, string format, object[] args)
        {
            // Messages without arguments are written as they are: they may hold braces.
            string message = args != null && args.Length > 0 ? string.Format(format, args) : format;
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, message);

            lock (syncRoot)
            {
                Console.WriteLine(line);
                if (logFilePath != null)
                {
                    try
                    {
                        File.AppendAllText(logFilePath, line + Environment.NewLine);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }
    }
}
