using System;
using System.Collections;
using System.IO;

namespace Common
{
    /// <summary>
    /// Text logs in the Log folder beside the program, one file per log name.
    /// </summary>
    public class Log
    {
        public enum LogType
        {
            ALL_WORK,
            PLCConnectionDetail
        }

        private static readonly Log ins = new Log();
        private readonly object fileLock = new object();

        public static Log GetIns()
        {
            return ins;
        }

        public static string LogFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"); }
        }

        /// <summary>
        /// Appends each line, time-stamped and tagged with its type, to Log\{logName}.txt.
        /// </summary>
        public void WriteReadmeLog(ArrayList lines, LogType type, string logName)
        {
            lock (fileLock)
            {
                Directory.CreateDirectory(LogFolder);
                using (StreamWriter sw = File.AppendText(Path.Combine(LogFolder, logName + ".txt")))
                {
                    foreach (object line in lines)
                        sw.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, type, line);
                }
            }
        }
    }
}
