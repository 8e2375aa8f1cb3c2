/*
 * Appends one line per Debug or Error call to FileLog.log in the program's base folder. A shared
 * static lock keeps appends from concurrent threads from interleaving.
 */
using System;
using System.IO;

namespace FileLogLib
{
    /// <summary>
    /// Appends time-stamped debug and error lines to FileLog.log beside the program.
    /// </summary>
    public static class FileLog
    {
        private static readonly object fileLock = new object();
        private static readonly string logPath = Path.Combine(AppContext.BaseDirectory, "FileLog.log");

        public static void Debug(string message)
        {
            Write("DEBUG", message);
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        private static void Write(string level, string message)
        {
            // The line holds the local time to the millisecond, then the level tag, then the
            // message, ended by the platform's newline.
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + level + " " + message + Environment.NewLine;
            lock (fileLock)
            {
                // AppendAllText creates the file if it is absent and opens and closes it on every
                // call.
                File.AppendAllText(logPath, line);
            }
        }
    }
}
