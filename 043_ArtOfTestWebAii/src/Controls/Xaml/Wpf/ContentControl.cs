/*
 * Wraps a content control for automation, adding HasContent and ContentStringFormat, each fetched
 * or set remotely through its static AutomationProperty descriptor.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class ContentControl : Control, IContentControl
    {

        public ContentControl()
        {
        }

        #region [ Properties ]


        public bool HasContent
        {
            // The bool cast means a null value fetched for HasContent would throw, while
            // ContentStringFormat's string cast lets null through.
            get { return (bool)GetProperty(HasContentProperty); }
            set { SetProperty(HasContentProperty, value); }
        }

        public string ContentStringFormat
        {
            get { return (string)GetProperty(ContentStringFormatProperty); }
            set { SetProperty(ContentStringFormatProperty, value); }
        }

        #endregion

        public static AutomationProperty HasContentProperty = new AutomationProperty("HasContent", typeof(bool));
        public static AutomationProperty ContentStringFormatProperty = new AutomationProperty("ContentStringFormat", typeof(string));
        /// <summary>
        /// Returns the assembly-qualified name of the WPF ContentControl type.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Controls.ContentControl, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
