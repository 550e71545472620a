// Stand-in for the SmartFox client API (Sfs2X): the client's log, written to the console.
using System;

namespace Sfs2X.Logging
{
    public enum LogLevel { DEBUG = 100, INFO = 200, WARN = 300, ERROR = 400 }

    public sealed class Logger
    {
        // Messages below this level are not written.
        public LogLevel LoggingLevel { get; set; } = LogLevel.WARN;

        public void Log(LogLevel level, string message)
        {
            if (level >= LoggingLevel) Console.WriteLine("[SFS " + level + "] " + message);
        }
    }
}
