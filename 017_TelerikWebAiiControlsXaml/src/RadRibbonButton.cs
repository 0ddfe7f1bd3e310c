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
    /// Class to access Telerik RadRibbonButton control.
    /// </summary>
    [SerializableAttribute]
    [DataContract]
    [XamlExternalType(Namespace = "http://schemas.telerik.com/2008/xaml/presentation", TagName = "RadRibbonButton")]
    [KnownType(typeof(RadRibbonButton))]
    public class RadRibbonButton : RadButton, IRadRIbbonViewButton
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
        private static AutomationProperty currentSizeProperty = new AutomationProperty("CurrentSize", typeof(System.String));

    /// <summary>
    /// Initializes a new instance of the <see cref="RadRibbonButton"/> class.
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
    public RadRibbonButton()
        {
        }

        /// <summary>
        /// Gets the value of the CurrentSize Property.
        /// </summary>
        public string CurrentSize
        {
            get
            {
                // The property value is returned as text through ToString, so a null value throws
                // here.
                return this.GetProperty(currentSizeProperty).ToString();
            }
        }

        /// <summary>
        /// gets the text for text row 1
        /// </summary>
        public string Text1
        {
            get
            {
                // The named text block may be absent from the template, for example when the
                // second row is not shown.
                var textBlock = this.Find.ByName<TextBlock>("textRow1");
                // A missing text block gives an empty string rather than null, so callers can
                // compare text without a null check.
                return textBlock == null ? string.Empty : textBlock.Text;
            }
        }

        /// <summary>
        /// gets the text for text row 2
        /// </summary>
        public string Text2
        {
            get
            {
                var textBlock = this.Find.ByName<TextBlock>("textRow2");
                return textBlock == null ? string.Empty : textBlock.Text;
            }
        }

        /// <summary>
        /// Gets the horizontal Alignment
        /// </summary>
        public string HorizontalAlignment
        {
            // Hides the inherited member and returns the alignment enum as its name in text.
            get { return base.HorizontalAlignment.ToString(); }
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
        /// Gets the collapse to medium 
        /// </summary>
        public string CollapseToMedium
        {
            // A new automation property is created on each read and the enum value is returned as
            // text, such as "WhenGroupIsMedium".
            get { return this.GetProperty(new AutomationProperty("CollapseToMedium", typeof(RadRibbonButton.CollapseThreshold))).ToString(); }
        }

        /// <summary>
        /// gets the collapse to small 
        /// </summary>
        public string CollapseToSmall
        {
            // Same pattern as CollapseToMedium; a null property value makes ToString throw.
            get { return this.GetProperty(new AutomationProperty("CollapseToSmall", typeof(RadRibbonButton.CollapseThreshold))).ToString(); }
        }

        /// <summary>
        /// Gets the color of the background decorator
        /// </summary>
        public IColor BackgroundDecoratorColor
        {
            // Only a solid color brush yields a color; a gradient or other brush gives null, while
            // a missing border throws on the Background access.
            get {  return ((this.Find.ByName<Border>("ButtonBackgroundDecorator").Background) as SolidColorBrush)?.Color;    }
        }

        /// <summary>
        /// gets theopacity of the background decorator
        /// </summary>
        public double BackgroundDecoratorOpacity
        {
            // Unlike the color getters, a missing decorator border here throws because no null
            // check is made.
            get { return this.Find.ByName<Border>("ButtonBackgroundDecorator").Opacity; }
        }

        /// <summary>
        /// gets the visibility of the background decorator.
        /// </summary>
        public Visibility BackgroundDecoratorVisibility
        {
            get { return this.Find.ByName<Border>("ButtonBackgroundDecorator").Visibility; }
        }

        /// <summary>
        /// gets the color of the pressed background
        /// </summary>
        public IColor BackgroundPressedColor
        {
            // The pressed, hover and decorator borders are separate template parts, each read by
            // its own element name.
            get { return ((this.Find.ByName<Border>("ButtonBackgroundPressed").Background) as SolidColorBrush)?.Color; }
        }

        /// <summary>
        /// gets the opacity for the background pressed old 
        /// </summary>
        public double BackgroundPressedOpacity
        {
            // Opacity is read from the border itself, not from its brush.
            get { return this.Find.ByName<Border>("ButtonBackgroundPressed").Opacity; }
        }

        /// <summary>
        /// gets the visibility of the pressed background
        /// </summary>
        public Visibility BackgroundPressedVisibility
        {
            get { return this.Find.ByName<Border>("ButtonBackgroundPressed").Visibility; }
        }

        /// <summary>
        /// gets the color of the hover background decorator
        /// </summary>
        public IColor BackgroundHoverColor
        {
            // Returns null when the hover background is not a solid color brush.
            get { return ((this.Find.ByName<Border>("ButtonBackgroundHover").Background) as SolidColorBrush)?.Color; }
        }

        /// <summary>
        /// gets the opacity for the hover background
        /// </summary>
        public double BackgroundHoverOpacity
        {
            get { return this.Find.ByName<Border>("ButtonBackgroundHover").Opacity; }
        }

        /// <summary>
        /// Gets the visibility of the hover background
        /// </summary>
        public Visibility BackgroundHoverVisibility
        {
            get { return this.Find.ByName<Border>("ButtonBackgroundHover").Visibility; }
        }
    }
}
