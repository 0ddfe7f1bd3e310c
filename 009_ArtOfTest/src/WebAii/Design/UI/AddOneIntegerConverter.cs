/*
 * Converts a bound integer by adding one, so 0 displays as 1; a value that is not a boxed int
 * fails the cast.
 */
using System;
using System.Windows;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.TestingFramework.Wpf;
using System.Windows.Data;

namespace ArtOfTest.WebAii.Design.UI
{
    [ValueConversion(typeof(int), typeof(int))]
    public class AddOneIntegerConverter : SimpleSingleValueConverterExtensionBase
    {
        public override object Convert(object value)
        {
            return (int) value + 1;
        }
    }
}
