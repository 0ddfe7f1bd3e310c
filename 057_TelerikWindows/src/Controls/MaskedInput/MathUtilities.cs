namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The range check the numeric mask uses. The suite base's MathUtilities (096) has no
    /// IsInRange and may only be added to by its owner, so this one stands in this assembly and
    /// hides that one here.
    /// </summary>
    internal static class MathUtilities
    {
        /// <summary>Whether the value lies within min and max, both included.</summary>
        internal static bool IsInRange(int value, int min, int max)
        {
            return value >= min && value <= max;
        }
    }
}
