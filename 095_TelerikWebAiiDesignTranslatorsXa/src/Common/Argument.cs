using System;

namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    /// <summary>
    /// Checks of the arguments a translator is given.
    /// </summary>
    internal static class Argument
    {
        /// <summary>
        /// Throws ArgumentNullException (naming the argument) when the value is null.
        /// </summary>
        public static void IsNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
