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
    /// Class to access Telerik RadRibbonDropDownButton control.
    /// </summary>
    [SerializableAttribute]
    [DataContract]
    [XamlExternalType(Namespace = "http://schemas.telerik.com/2008/xaml/presentation", TagName = "RadRibbonDropDownButton")]
    [KnownType(typeof(RadRibbonDropDownButton))]
    public class RadRibbonDropDownButton : RadDropDownButton, IRadRibbonViewDropDownButton
    {

        /// <summary>
        /// Defines how to collapse the button until it is 
        /// </summary>
        public enum CollapseThreshold
        {
            /// <summary>
            /// Do not collapse 
            /// </summary>
            Never,

            /// <summary>
            /// When the group in the ribbon is medium size, collapse
            /// </summary>
            WhenGroupIsMedium,

            /// <summary>
            /// When the group is smallsized, collapse 
            /// </summary>
            WhenGroupIsSmall
        }

        /// <summary>
        /// CurrentSize Property.
        /// </summary>
        private static AutomationProperty CurrentSizeProperty = new AutomationProperty("CurrentSize", typeof(System.String));
        
    /// <summary>
    /// Initializes a new instance of the <see cref="RadRibbonDropDownButton"/> class.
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
    public RadRibbonDropDownButton()
        {
        }

    /// <summary>
    /// Gets the value of the CurrentSize Property.
    /// </summary>
    public string CurrentSize
        {
            get
            {
                // ToString is applied directly to the property value, so a null value throws.
                return this.GetProperty(CurrentSizeProperty).ToString();
            }
        }

        /// <summary>
        /// Indicates if the dropdown menu is open
        /// </summary>
        public bool IsOpen
        {
            // Re-exposes the inherited open state so it can be read through this wrapper's public
            // surface.
            get { return base.IsOpen; }
        }

        /// <summary>
        /// Gets the text for row 1.
        /// </summary>
        public string Text1
        {
            get
            {
                // Falls back to an empty string when the row 1 text block is missing.
                var textBlock = this.Find.ByName<TextBlock>("textRow1");
                return textBlock == null ? string.Empty : textBlock.Text;
            }
        }

        /// <summary>
        /// gets the text for row 2.
        /// </summary>
        public string Text2
        {
            get
            {
                // Row 2 may be absent in smaller sizes, so an empty string is returned instead of
                // null.
                var textBlock = this.Find.ByName<TextBlock>("textRow2");
                return textBlock == null ? string.Empty : textBlock.Text;
            }
        }

        /// <summary>
        /// gets the color for the background decorator.
        /// </summary>
        public IColor BackgroundDecoratorColor
        {
            // Uses the same "NormalVisual" template names as the radio button, not the names used
            // by the ribbon button.
            get { return ((this.Find.ByName<Border>("NormalVisual").Background) as SolidColorBrush)?.Color; }
        }

        /// <summary>
        /// gets the  opacity for the background decorator.
        /// </summary>
        public double BackgroundDecoratorOpacity
        {
            // No null check is made on the border, so a missing NormalVisual throws.
            get { return this.Find.ByName<Border>("NormalVisual").Opacity; }
        }

        /// <summary>
        /// gets the visibility  for the background decorator.
        /// </summary>
        public Visibility BackgroundDecoratorVisibility
        {
            get { return this.Find.ByName<Border>("NormalVisual").Visibility; }
        }

        /// <summary>
        /// Gets the color of the background pressed
        /// </summary>
        public IColor BackgroundPressedColor
        {
            get { return ((this.Find.ByName<Border>("PressedVisual").Background) as SolidColorBrush)?.Color; }
        }

        /// <summary>
        /// gets the opacity for the background pressed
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
            // Returns null when the checked background is not a solid color brush.
            get { return ((this.Find.ByName<Border>("CheckedVisual").Background) as SolidColorBrush)?.Color; }
        }

        /// <summary>
        /// gets the opacity of the background 
        /// </summary>
        public double BackgroundCheckedOpacity
        {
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
            // The hover color is read from the "MouseOverVisual" border and is null for a
            // non-solid brush.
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
            // A new automation property is created on each read, typed with this class's own
            // CollapseThreshold enum, and returned as text.
            get { return this.GetProperty(new AutomationProperty("CollapseToMedium", typeof(RadRibbonDropDownButton.CollapseThreshold))).ToString(); }
        }

        /// <summary>
        /// gets the collapse to small setting
        /// </summary>
        public string CollapseToSmall
        {
            // Same pattern as CollapseToMedium for the small-size threshold; a null value throws.
            get { return this.GetProperty(new AutomationProperty("CollapseToSmall", typeof(RadRibbonDropDownButton.CollapseThreshold))).ToString(); }
        }

        /// <summary>
        /// gets the dropdown/"more" popup 
        /// </summary>
        public IPopup DropDownPopup
        {
            // Found by name and returned as the popup interface; null when no such element exists.
            get { return this.Find.ByName<Popup>("DropDownPopup"); }
        }

        /// <summary>
        /// Gets the location of the dropdown button position.
        /// </summary>
        public string DropDownButtonPosition
        {
            // The inherited position enum is returned by its name as text.
            get { return base.DropDownButtonPosition.ToString(); }
        }
    }
}
