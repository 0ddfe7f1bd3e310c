using System;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Runs a block of code only when a condition holds.
    /// </summary>
    internal static class If
    {
        /// <summary>
        /// Runs the action when the condition is true.
        /// </summary>
        public static void True(bool condition, Action action)
        {
            if (condition)
            {
                action();
            }
        }
    }
}
