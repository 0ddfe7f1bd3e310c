/*
 * Wraps the layout toolkit expandable content control, adding three typed properties to the
 * ContentControl wrapper. Each accessor passes its static descriptor to the inherited GetProperty
 * or SetProperty and casts the result to the declared type. GetRealType names the toolkit type.
 */
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    using System;
    using System.ServiceModel;
    
    using System.Xml.Serialization;
    
    
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common;

    /// <summary>
    ///  Control implementing IExpandableContentControl
    /// </summary>
	public class ExpandableContentControl
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl 
    {
        #region AutomationProperties

        /// <summary>
        /// RevealMode is typed as ExpandDirection, the same enum the accordion wrappers use for
        /// their ExpandDirection properties. Values read from these controls can therefore be
        /// compared directly.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            RevealModeProperty = new AutomationProperty(
            "RevealMode", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.ExpandDirection));
		/// <summary>
		/// A plain double. Nothing here limits it to a zero-to-one or zero-to-hundred range.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			PercentageProperty = new AutomationProperty(
			"Percentage", typeof(System.Double));
		/// <summary>
		/// Size resolves to the type in this namespace, matching
		/// AccordionItem.ContentTargetSizeProperty.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			TargetSizeProperty = new AutomationProperty(
			"TargetSize", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Size));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ExpandableContentControl() 
        {
        }
		#endregion // Constructors


        #region Properties

		/// <summary>
		/// Gets or sets the RevealMode.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.ExpandDirection RevealMode
		{
			get
			{
				// The cast unboxes an enum, so a null result throws instead of giving a default
				// direction.
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.ExpandDirection)GetProperty(ExpandableContentControl.RevealModeProperty);
			}
			set
			{
				SetProperty(ExpandableContentControl.RevealModeProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the Percentage.
		/// </summary>
		public System.Double Percentage
		{
			get
			{
				// Unboxes to double. A null from GetProperty throws rather than reading as zero.
				return (System.Double)GetProperty(ExpandableContentControl.PercentageProperty);
			}
			set
			{
				// The value is passed through unchecked, so a negative number or one above the
				// expected maximum reaches SetProperty as given.
				SetProperty(ExpandableContentControl.PercentageProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the TargetSize.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Size TargetSize
		{
			get
			{
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.Size)GetProperty(ExpandableContentControl.TargetSizeProperty);
			}
			set
			{
				// Writes the size object as given. Nothing in this class recomputes Percentage
				// from it.
				SetProperty(ExpandableContentControl.TargetSizeProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // Sits in the Primitives namespace of the layout toolkit assembly, next to
            // AccordionButton.
            return "System.Windows.Controls.Primitives.ExpandableContentControl, System.Windows.Controls.Layout.Toolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
