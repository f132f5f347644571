using System;
using System.Diagnostics;

namespace ZALRELIN.Common
{
    /// <summary>
    /// Log level, written before each message as its category.
    /// </summary>
    public enum LogLevel
    {
        Error
    }

    /// <summary>
    /// Writes log lines through System.Diagnostics.Trace, so they reach every listener the program
    /// has added.
    /// </summary>
    public static class Loger
    {
        public static void WriteLine(string message, LogLevel level)
        {
            Trace.WriteLine(message, level.ToString());
        }

        public static void Write(Exception ex)
        {
            Trace.WriteLine(ex.ToString(), LogLevel.Error.ToString());
        }
    }
}
