/*
 * Exception that stores a FontFamily and passes its message and inner exception straight to the
 * base Exception constructor.
 */
using System;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Layout
{
    class UnsupportedFontException : Exception
    {
        /// <summary>
        /// Has a public setter, so code that catches the exception can replace the stored font.
        /// </summary>
        public FontFamily FontFamily { get; set; }

        public UnsupportedFontException(FontFamily font, string message, Exception innerException)
            : base(message, innerException)
        {
            this.FontFamily = font;
        }
    }
}
