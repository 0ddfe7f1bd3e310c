/*
 * Extends the watermark text box wrapper with password details. IsPasswordVisible and PasswordChar
 * are read from control properties of those names, and ShowPasswordButton is found by name.
 * Password is taken from the text shown by the inner element named WatermarkVisualElement, so it
 * reflects what that element displays.
 */
namespace Telerik.WebAii.Controls.Xaml.Input.RadPasswordBox
{
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System.Runtime.CompilerServices;
    using Telerik.WebAii.Controls.Xaml.Wpf;

    public class RadPasswordBox : RadWatermarkTextBox, IRadPasswordBox, IRadWatermarkTextBox, ITextBox, IFrameworkElement, ArtOfTest.Common.ITargetElement
    {
        /// <summary>
        /// Static and shared. The types given here, bool and char, are the ones the getters cast
        /// to.
        /// </summary>
        private static AutomationProperty isPasswordVisibleProperty = new AutomationProperty("IsPasswordVisible", typeof(bool));
        private static AutomationProperty passwordChar = new AutomationProperty("PasswordChar", typeof(char));

        public RadPasswordBox()
        {
        }

        public RadButton ShowPasswordButton
        {
            get
            {
                return base.Find.ByName<RadButton>("PART_ShowPasswordButton");
            }
        }

        public RadWatermarkTextBox WatermarkVisualElement
        {
            get
            {
                return base.Find.ByName<RadWatermarkTextBox>("WatermarkVisualElement");
            }
        }

        public bool IsPasswordVisible
        {
            get
            {
                return (bool) base.GetProperty(isPasswordVisibleProperty);
            }
        }

        public string Password
        {
            get
            {
                // Each read searches for the inner element again, then takes its TextBlockContent.
                return this.WatermarkVisualElement.TextBlockContent;
            }
        }

        public char PasswordChar
        {
            get
            {
                return (char) base.GetProperty(passwordChar);
            }
        }
    }
}
