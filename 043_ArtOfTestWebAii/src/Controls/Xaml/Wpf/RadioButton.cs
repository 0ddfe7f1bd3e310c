using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// This class wraps WPF RadioButton
    /// </summary>
    public class RadioButton : ToggleButton, IRadioButton
    {

        /// <summary>
        /// AutomationProperty for GroupName
        /// </summary>
        public static AutomationProperty GroupNameProperty = new AutomationProperty("GroupName", typeof(String));
        /// <summary>
        /// GroupName
        /// </summary>
        public string GroupName
        {
            get
            {
                // A null result passes through the string cast unchanged, so callers should not
                // assume a group name is always present.
                return (string)GetProperty(GroupNameProperty);
            }

            set
            {
                SetProperty(GroupNameProperty, value);
            }
        }



        /// <summary>
        /// Returns the type that this class wraps.
        /// </summary>

        public override string GetRealType()
        {
            // This is an assembly-qualified name. Type, assembly, version, culture and key token
            // together identify the wrapped type, so changing any part names a different type.
            return @"System.Windows.Controls.RadioButton, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }






    }
}
