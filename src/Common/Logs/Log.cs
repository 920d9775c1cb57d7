/*
 * Appends timestamped lines to a log file in the data folder, with a lock serialising writers
 * within the process. The async variants run the same write on the thread pool.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using TELRINEX.Common.Clss;

namespace TELRINEX.Common.Logs
{
    public static class Log
    {
        /// <summary>
        /// Read on each write, so changing it sends later lines to a different file.
        /// </summary>
        public static string LOG_FILE_NAME = "ObleRa.log";
        private static readonly object fileLock = new object();

        public static string GetLogFilename()
        {
            return Path.Combine(General.DataFolder, LOG_FILE_NAME);
        }

        public static void Write(string text)
        {
            lock (fileLock)
            {
                // Local time with milliseconds, a space, then the text, one line per call.
                File.AppendAllText(GetLogFilename(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
            }
        }

        public static Task WriteAsync(string text)
        {
            return Task.Run(() => Write(text));
        }

        public static Task WriteAsync(Exception exception)
        {
            return WriteAsync(exception.ToString());
        }
    }
}
