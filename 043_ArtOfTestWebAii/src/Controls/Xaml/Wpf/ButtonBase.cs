/*
 * Exposes a WPF button's pressed state and click mode to automation, with each typed property
 * reading and writing through GetProperty and SetProperty using its static AutomationProperty
 * descriptor. Button derives from this class and overrides GetRealType.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Win32;
using System;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    public class ButtonBase : ContentControl, IButtonBase
    {
        public static AutomationProperty IsPressedProperty = new AutomationProperty("IsPressed", typeof(Boolean));
        public static AutomationProperty ClickModeProperty = new AutomationProperty("ClickMode", typeof(ClickMode));

        public ButtonBase()
            : base()
        {
        }

        #region "  --  Automation Properties  --  "

        public bool IsPressed
        {
            get
            {
                return (bool)this.GetProperty(IsPressedProperty);
            }
            set
            {
                this.SetProperty(IsPressedProperty, value);
            }
        }

        public ClickMode ClickMode
        {
            get
            {
                // The value is unboxed straight to ClickMode, so the stored value has to be that
                // enum type or the cast throws.
                return (ClickMode)this.GetProperty(ClickModeProperty);
            }
            set
            {
                this.SetProperty(ClickModeProperty, value);
            }
        }

        #endregion

        #region IHTMLControl Members

        /// <summary>
        /// Returns the assembly-qualified name of the WPF primitive ButtonBase type in
        /// PresentationFramework.
        /// </summary>
        public override string GetRealType() { return "System.Windows.Controls.Primitives.ButtonBase, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; }

        #endregion
    }
}
