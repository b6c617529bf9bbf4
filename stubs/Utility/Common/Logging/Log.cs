// Stand-in for the product's log (TrackIt.Utility.Common.Logging), which is not available here: it writes to System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace TrackIt.Utility.Common.Logging
{
    /// <summary>
    /// Writes log entries to the trace listeners.
    /// </summary>
    public static class Log
    {
        public static Stopwatch TraceIn(LoggingCategory category)
        {
            Trace.WriteLine("in", category.Name);
            return new Stopwatch();
        }

        public static void TraceOut(LoggingCategory category, Stopwatch stopwatch)
        {
            Trace.WriteLine("out after " + stopwatch.ElapsedMilliseconds + " ms", category.Name);
        }

        public static void Error(LoggingCategory category, Exception exception)
        {
            Trace.TraceError("{0}: {1}", category.Name, exception);
        }

        public static void Warn(LoggingCategory category, string message)
        {
            Trace.TraceWarning("{0}: {1}", category.Name, message);
        }
    }
}
