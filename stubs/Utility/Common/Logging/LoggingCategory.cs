// Stand-in for the product's logging category (TrackIt.Utility.Common.Logging), which is not available here.
namespace TrackIt.Utility.Common.Logging
{
    /// <summary>
    /// The name log entries are filed under.
    /// </summary>
    public class LoggingCategory
    {
        public LoggingCategory(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
