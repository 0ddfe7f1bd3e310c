using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// The text box part of a WPF date picker.
    /// </summary>
    public class DatePickerTextBox : TextBox, IDatePickerTextBox
    {
        public DatePickerTextBox()
            : base()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.DatePickerTextBox, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
