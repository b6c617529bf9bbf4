// Stand-in for the product's value helpers (TrackIt.Utility.Common), which are not available here.
namespace TrackIt.Utility.Common
{
    /// <summary>
    /// Checks on values.
    /// </summary>
    public static class ValueUtility
    {
        public static bool IsEmptyOrNullString(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNotEmptyOrNullString(string value)
        {
            return !IsEmptyOrNullString(value);
        }
    }
}
