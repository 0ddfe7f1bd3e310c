using System;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper of a WPF toggle button, the base of check boxes and radio buttons.
    /// </summary>
    public class ToggleButton : ButtonBase, IToggleButton
    {
        public static AutomationProperty IsCheckedProperty = new AutomationProperty("IsChecked", typeof(bool?));
        public static AutomationProperty IsThreeStateProperty = new AutomationProperty("IsThreeState", typeof(bool));

        public ToggleButton()
            : base()
        {
        }

        /// <summary>
        /// Null for the indeterminate state of a three-state button.
        /// </summary>
        public bool? IsChecked
        {
            get { return (bool?)this.GetProperty(IsCheckedProperty); }
            set { this.SetProperty(IsCheckedProperty, value); }
        }

        public bool IsThreeState
        {
            get { return (bool)this.GetProperty(IsThreeStateProperty); }
            set { this.SetProperty(IsThreeStateProperty, value); }
        }

        /// <summary>
        /// The template part named "CheckIcon", looked up on every read; null when the template has none.
        /// </summary>
        public virtual ArtOfTest.WebAii.Silverlight.FrameworkElement CheckIcon
        {
            get { return XamlControlHelper.FindElementByName(this, "CheckIcon"); }
        }

        public void Check(bool simulateRealUser)
        {
            XamlControlHelper.CheckToggleButton(this, simulateRealUser, true);
        }

        public void UnCheck(bool simulateRealUser)
        {
            XamlControlHelper.CheckToggleButton(this, simulateRealUser, false);
        }

        /// <summary>
        /// Unchecks the button as a real user does, with a click.
        /// </summary>
        public void UnCheck()
        {
            UnCheck(true);
        }

        /// <summary>
        /// Clicks the check icon when it is shown, else the button itself.
        /// </summary>
        public void Toggle()
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement icon = this.CheckIcon;
            if (icon != null && icon.ComputedVisibility == ArtOfTest.WebAii.Silverlight.UI.Visibility.Visible)
            {
                icon.User.Click();
            }
            else
            {
                this.User.Click();
            }
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.ToggleButton, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
