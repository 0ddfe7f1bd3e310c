using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// This class wraps WPF RichTextBox
    /// </summary>
    public class RichTextBox : TextBoxBase
    {


        /// <summary>
        /// AutomationProperty for IsDocumentEnabled
        /// </summary>
        public static AutomationProperty IsDocumentEnabledProperty = new AutomationProperty("IsDocumentEnabled", typeof(Boolean));
        /// <summary>
        /// IsDocumentEnabled
        /// </summary>
        public bool IsDocumentEnabled
        {
            get
            {
                // Unboxing needs a boxed Boolean. A null or a value of any other type from
                // GetProperty makes this cast throw instead of returning false.
                return (bool)GetProperty(IsDocumentEnabledProperty);
            }

            set
            {
                SetProperty(IsDocumentEnabledProperty, value);
            }
        }



        /// <summary>
        /// Returns the type that this class wraps.
        /// </summary>

        public override string GetRealType()
        {
            // Assembly-qualified name of the wrapped type. Every part of the string belongs to
            // that identity and must stay intact.
            return @"System.Windows.Controls.RichTextBox, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }






    }
}
