/*
 * Holds one version string as a compile-time constant.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using System;

    internal static class Version
    {
        /// <summary>
        /// Being const, its value is copied into callers when they compile.
        /// </summary>
        public const string ControlsVersion = "2012.1.719.0";
    }
}
