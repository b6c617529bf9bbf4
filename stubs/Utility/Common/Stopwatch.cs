// Stand-in for the product's trace stopwatch (TrackIt.Utility.Common), which is not available here.
namespace TrackIt.Utility.Common
{
    /// <summary>
    /// Times a traced call from TraceIn to TraceOut.
    /// </summary>
    public class Stopwatch
    {
        private readonly System.Diagnostics.Stopwatch _watch = System.Diagnostics.Stopwatch.StartNew();

        public long ElapsedMilliseconds
        {
            get { return _watch.ElapsedMilliseconds; }
        }
    }
}
