/*
 * Subtracts 350 from a bound boxed double, for example 800 gives 450.
 */
using System;
using Telerik.TestingFramework.Wpf;

namespace ArtOfTest.WebAii.Design.UI
{
    public sealed class ServerConfigurationViewHeightConverter : SimpleSingleValueConverterExtensionBase
    {
        public override object Convert(object value)
        {
            return ((double)value) - 350;
        }
    }
}
