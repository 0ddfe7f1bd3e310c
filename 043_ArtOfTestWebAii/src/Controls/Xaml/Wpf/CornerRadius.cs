/*
 * Wraps a WPF corner radius as an automation object whose four corner values live in the base
 * class's property store, not in fields. Each property pairs a static AutomationProperty key,
 * named and typed to match it, with GetProperty and SetProperty calls. DataContract and DataMember
 * mark all four for serialization, and GetRealType reports the WPF type the values describe.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.TestTemplates;
using System.Security.Cryptography;
using System.Security;
using ArtOfTest.WebAii.Messaging;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    [DataContract()]
    public class CornerRadius : AutomationObject<CornerRadius>
    {

        /// <summary>
        /// Static keys shared by every instance; each string must stay equal to its property name
        /// and each type to double, since the getters unbox to double.
        /// </summary>
        public static AutomationProperty TopLeftProperty = new AutomationProperty("TopLeft", typeof(double));
        public static AutomationProperty TopRightProperty = new AutomationProperty("TopRight", typeof(double));
        public static AutomationProperty BottomRightProperty = new AutomationProperty("BottomRight", typeof(double));
        public static AutomationProperty BottomLeftProperty = new AutomationProperty("BottomLeft", typeof(double));

        [DataMember()]
        public virtual double TopLeft
        {
            get
            {
                // The cast unboxes, so the stored object must be a boxed double; a null or a boxed
                // int such as 5 would throw rather than convert, and the other three getters
                // behave the same way.
                return (double)GetProperty(TopLeftProperty);
            }
            set
            {
                SetProperty(TopLeftProperty, value);
            }
        }

        [DataMember()]
        public virtual double TopRight
        {
            get
            {
                return (double)GetProperty(TopRightProperty);
            }
            set
            {
                SetProperty(TopRightProperty, value);
            }
        }

        [DataMember()]
        public virtual double BottomRight
        {
            get
            {
                return (double)GetProperty(BottomRightProperty);
            }
            set
            {
                SetProperty(BottomRightProperty, value);
            }
        }

        [DataMember()]
        public virtual double BottomLeft
        {
            get
            {
                return (double)GetProperty(BottomLeftProperty);
            }
            set
            {
                SetProperty(BottomLeftProperty, value);
            }
        }

        /// <summary>
        /// Custom control may override this method to return
		/// the fully qualified name of the UI element.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.CornerRadius, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        public CornerRadius() { }
    }
}
