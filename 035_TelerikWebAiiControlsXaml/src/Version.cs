/*
 * Holds a single compile-time version string, visible only within this assembly.
 */
using System;

namespace Telerik.WebAii.Controls.Xaml
{
    internal static class Version
    {
        public const string ControlsVersion = "2012.1.719.0";
    }
}
