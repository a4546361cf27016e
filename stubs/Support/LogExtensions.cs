// Stand-in for the OBLAVIK log4net extension, which is not to be had: LogBlock logs the entry and
// the exit of the calling method.
using System;
using System.Runtime.CompilerServices;
using log4net.Core;
using log4net.Extension.TraceLog;

namespace log4net.Extension
{
    public static class LogExtensions
    {
        /// <summary>
        /// Logs the calling method's name and inputs at the level (Debug when none is given) now,
        /// and its exit with the outputs as they are then when the block is disposed.
        /// </summary>
        public static IDisposable LogBlock(this ILog log, Level level = null, object[] inputs = null,
            object[] outputs = null, [CallerMemberName] string methodName = "")
        {
            return new TraceLogBlock(log, level ?? Level.Debug, methodName, inputs, outputs);
        }
    }
}

namespace log4net.Extension.TraceLog
{
    public sealed class TraceLogBlock : IDisposable
    {
        private readonly ILog _log;
        private readonly Level _level;
        private readonly string _methodName;
        private readonly object[] _outputs;

        public TraceLogBlock(ILog log, Level level, string methodName, object[] inputs, object[] outputs)
        {
            _log = log;
            _level = level;
            _methodName = methodName;
            _outputs = outputs;
            Write($"Enter {methodName}({string.Join(", ", inputs ?? new object[0])})");
        }

        public void Dispose()
        {
            Write($"Exit {_methodName}({string.Join(", ", _outputs ?? new object[0])})");
        }

        private void Write(string message)
        {
            _log.Logger.Log(typeof(TraceLogBlock), _level, message, null);
        }
    }
}
