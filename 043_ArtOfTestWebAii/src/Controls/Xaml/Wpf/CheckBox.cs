using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of a WPF check box (a toggle button with a check mark).
    /// </summary>
    public class CheckBox : ToggleButton, ICheckBox
    {
        public CheckBox()
            : base()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.CheckBox, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
