/*
 * Exposes a WPF button's default, cancel and defaulted states to automation as typed Boolean
 * properties. Each getter and setter forwards to the inherited GetProperty and SetProperty calls
 * with one of the static AutomationProperty descriptors declared here.
 */
using ArtOfTest.WebAii.Silverlight;
using System;
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{

    public class Button : ButtonBase, IButton
    {
        /// <summary>
        /// Each descriptor pairs a property name with its Boolean type, and the accessors below
        /// pass it to GetProperty and SetProperty.
        /// </summary>
        public static AutomationProperty IsDefaultProperty = new AutomationProperty("IsDefault", typeof(Boolean));
        public static AutomationProperty IsCancelProperty = new AutomationProperty("IsCancel", typeof(Boolean));
        public static AutomationProperty IsDefaultedProperty = new AutomationProperty("IsDefaulted", typeof(Boolean));


        public Button()
            : base()
        {
        }

        #region "  --  Automation Properties  --  "

        public bool IsDefault
        {
            get
            {
                // The returned object is unboxed with a direct cast, so a null value throws
                // NullReferenceException and a non-Boolean value throws InvalidCastException.
                return (bool)this.GetProperty(IsDefaultProperty);
            }
            set
            {
                this.SetProperty(IsDefaultProperty, value);
            }
        }

        public bool IsCancel
        {
            get
            {
                return (bool)this.GetProperty(IsCancelProperty);
            }
            set
            {
                this.SetProperty(IsCancelProperty, value);
            }
        }

        public bool IsDefaulted
        {
            get
            {
                return (bool)this.GetProperty(IsDefaultedProperty);
            }
            set
            {
                this.SetProperty(IsDefaultedProperty, value);
            }
        }

        #endregion

        #region IHTMLControl Members

        /// <summary>
        /// Returns the assembly-qualified name of the WPF Button type from PresentationFramework.
        /// </summary>
        public override string GetRealType() { return "System.Windows.Controls.Button, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"; }

        #endregion
    }
}
