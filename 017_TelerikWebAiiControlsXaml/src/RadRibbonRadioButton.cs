namespace Telerik.WebAii.Controls.Xaml
{
    using System;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls.Xaml;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Class to access Telerik RadRibbonRadioButton control.
    /// </summary>
    [SerializableAttribute]
    [DataContract]
    [XamlExternalType(Namespace = "http://schemas.telerik.com/2008/xaml/presentation", TagName = "RadRibbonRadioButton")]
    [KnownType(typeof(RadRibbonRadioButton))]
    public class RadRibbonRadioButton : RadRadioButton, IRadRibbonViewRadioButton
    {


        /// <summary>
        /// Defines when to colapse the control to a smaller size
        /// </summary>
        public enum CollapseThreshold
        {
            /// <summary>
            /// Never colapse
            /// </summary>
            Never, 

            /// <summary>
            /// Colapse to medium when group size is medium.
            /// </summary>
            WhenGroupIsMedium, 

            /// <summary>
            /// Colapse when group size is small
            /// </summary>
            WhenGroupIsSmall
        }

        /// <summary>
        /// CurrentSize Property.
        /// </summary>
        private static AutomationProperty CurrentSizeProperty = new AutomationProperty("CurrentSize", typeof(System.String));
        
    /// <summary>
    /// Initializes a new instance of the <see cref="RadRibbonRadioButton"/> class.
    /// Please look at the ControlMap.xml file located at:
    /// X:\Program Files\ArtOfTest\WebAii {version}\Config\ControlMap.xml
    /// to learn all the different capabilities of this control as it defines
    /// every event, action and verification point that this control 
    /// exposes.
    /// <para>
    /// ControlMap.xml also defines what .NET SDK methods and properties
    /// are public on this control (by default only events, actions,
    /// and verification functions are public). If you like, you can
    /// change this list of exposed functions and properties. You 
    /// may also no longer use certain functions that may not make
    /// sense with this specific control.
    /// </para>
    /// </summary>
    public RadRibbonRadioButton()
        {
        }

    /// <summary>
    /// Gets the value of the CurrentSize Property.
    /// </summary>
    public string CurrentSize
        {
            get
            {
                // The value is turned into text with ToString, so a null property value throws.
                return this.GetProperty(CurrentSizeProperty).ToString();
            }
        }

        /// <summary>
        /// Gets the text stored for row 1.
        /// </summary>
        public string Text1
        {
            get
            {
                // The row 1 text block may be absent, in which case the getter falls back to an
                // empty string.
                var textBlock = this.Find.ByName<TextBlock>("textRow1");
                return textBlock == null ? string.Empty : textBlock.Text;
            }
        }

        /// <summary>
        /// gets the text stored for row 2.
        /// </summary>
        public string Text2
        {
            get
            {
                var textBlock = this.Find.ByName<TextBlock>("textRow2");
                // An empty string, never null, is returned when the row 2 text block is missing.
                return textBlock == null ? string.Empty : textBlock.Text;
            }
        }

        /// <summary>
        /// Gets the background of the decorator
        /// </summary>
        public IColor BackgroundDecoratorColor
        {
            // Radio buttons use the "NormalVisual" border, not "ButtonBackgroundDecorator" as the
            // ribbon button does, for the decorator state.
            get { return ((this.Find.ByName<Border>("NormalVisual").Background) as SolidColorBrush)?.Color; }
        }

        /// <summary>
        /// gets the opacity of the decorator
        /// </summary>
        public double BackgroundDecoratorOpacity
        {
            // A missing NormalVisual border throws here, since no null check is made before
            // reading Opacity.
            get { return this.Find.ByName<Border>("NormalVisual").Opacity; }
        }

        /// <summary>
        /// gets the visibility of the decorator
        /// </summary>
        public Visibility BackgroundDecoratorVisibility
        {
            get { return this.Find.ByName<Border>("NormalVisual").Visibility; }
        }

        /// <summary>
        /// gets the color of the pressed background
        /// </summary>
        public IColor BackgroundPressedColor
        {
            get { return ((this.Find.ByName<Border>("PressedVisual").Background) as SolidColorBrush)?.Color; }
        }

        /// <summary>
        /// gets the opacity for the pre released background.
        /// </summary>
        public double BackgroundPressedOpacity
        {
            get { return this.Find.ByName<Border>("PressedVisual").Opacity; }
        }

        /// <summary>
        /// gets the visibility of the background pressed
        /// </summary>
        public Visibility BackgroundPressedVisibility
        {
            get { return this.Find.ByName<Border>("PressedVisual").Visibility; }
        }

        /// <summary>
        /// gets the color of the background checked
        /// </summary>
        public IColor BackgroundCheckedColor
        {
            // The checked state has its own border; returns null when its background is not a
            // solid color brush.
            get { return ((this.Find.ByName<Border>("CheckedVisual").Background) as SolidColorBrush)?.Color; }
        }

        /// <summary>
        /// gets the opacity of the background 
        /// </summary>
        public double BackgroundCheckedOpacity
        {
            // Reads the opacity of the CheckedVisual border, which throws if that border is not
            // found.
            get { return this.Find.ByName<Border>("CheckedVisual").Opacity; }
        }

        /// <summary>
        /// gets the visibility of the background checked
        /// </summary>
        public Visibility BackgroundCheckedVisibility
        {
            get { return this.Find.ByName<Border>("CheckedVisual").Visibility; }
        }

        /// <summary>
        /// gets the color of the hover background
        /// </summary>
        public IColor BackgroundHoverColor
        {
            // Hover state is read from the "MouseOverVisual" border; a non-solid brush gives null.
            get { return ((this.Find.ByName<Border>("MouseOverVisual").Background) as SolidColorBrush)?.Color; }
        }

        /// <summary>
        /// gets the opacity of the background hover state
        /// </summary>
        public double BackgroundHoverOpacity
        {
            get { return this.Find.ByName<Border>("MouseOverVisual").Opacity; }
        }

        /// <summary>
        /// gets the background visibility stored for mouse over .
        /// </summary>
        public Visibility BackgroundHoverVisibility
        {
            get { return this.Find.ByName<Border>("MouseOverVisual").Visibility; }
        }

        /// <summary>
        /// gets the minimum height
        /// </summary>
        public double MinHeight
        {
            get { return base.MinHeight; }
        }

        /// <summary>
        /// gets the minimum width
        /// </summary>
        public double MinWidth
        {
            get { return base.MinWidth; }
        }

        /// <summary>
        /// gets the collapse to medium property
        /// </summary>
        public string CollapseToMedium
        {
            // A new automation property is created on each read and typed with this class's own
            // CollapseThreshold enum; the value comes back as its text name.
            get { return this.GetProperty(new AutomationProperty("CollapseToMedium", typeof(RadRibbonRadioButton.CollapseThreshold))).ToString(); }
        }

        /// <summary>
        /// gets the collapse to small setting
        /// </summary>
        public string CollapseToSmall
        {
            // Same pattern as CollapseToMedium for the small-size threshold.
            get { return this.GetProperty(new AutomationProperty("CollapseToSmall", typeof(RadRibbonRadioButton.CollapseThreshold))).ToString(); }
        }

        /// <summary>
        /// gets the dropdown/"more" popup 
        /// </summary>
        public IPopup DropDownPopup
        {
            // Returns null when the template has no element named "DropDownPopup".
            get { return this.Find.ByName<Popup>("DropDownPopup"); }
        }

    }
}
