// Stand-in for the product's notification message (TrackIt.Core.BOM.Notification), which is not available here.
namespace TrackIt.Core.BOM.Notification
{
    /// <summary>
    /// A message ready for sending.
    /// </summary>
    public class Message
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }
}
