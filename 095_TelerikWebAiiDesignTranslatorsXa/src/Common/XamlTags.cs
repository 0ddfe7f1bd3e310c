/*
 * Holds lowercase tag strings for XAML element types such as buttons, text boxes, thumbs and
 * paths, as compile-time constants that only this assembly can see.
 */
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    static class XamlTags
    {
        internal const string Button = "button";
        internal const string ToggleButton = "togglebutton";
        internal const string RepeatButton = "repeatbutton";
        internal const string TextBlock = "textblock";
        internal const string Border = "border";
        internal const string Rectangle = "rectangle";
        internal const string Path = "path";
        internal const string Thumb = "thumb";
        internal const string PickerTextBox = "pickertextbox";
        internal const string TextBox = "textbox";

        /// <summary>
        /// The last three cover picker and extended text input parts; the watermark tag is the only
        /// one that keeps the rad prefix.
        /// </summary>
        internal const string PickerToggleButton = "pickertogglebutton";
        internal const string ExtendedTextBox = "extendedtextbox";
        internal const string WatermarkTextBox = "radwatermarktextbox";
    }
}
