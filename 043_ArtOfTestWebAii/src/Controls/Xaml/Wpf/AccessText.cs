using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of a WPF access text: text with an access key (the letter after '_').
    /// </summary>
    public class AccessText : WpfTestElement
    {
        public AccessText()
            : base()
        {
        }

        public static AutomationProperty TextProperty = new AutomationProperty("Text", typeof(string));

        public string Text
        {
            get { return (string)GetProperty(TextProperty); }
            set { SetProperty(TextProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.AccessText, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
