/*
 * Wraps the input toolkit linear clipper. It derives from the Clipper wrapper, so it inherits
 * RatioVisible, and adds one ExpandDirection property. That property is read and written through
 * the inherited GetProperty and SetProperty, keyed by a descriptor owned by this class.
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
    ///  Control implementing ILinearClipper
    /// </summary>
	public class LinearClipper
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.Clipper 
    {
        #region AutomationProperties

        /// <summary>
        /// This is a third ExpandDirection descriptor, separate from those in Accordion and
        /// AccordionItem. The accessors below qualify it with LinearClipper so they never pick up
        /// another class's instance.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            ExpandDirectionProperty = new AutomationProperty(
            "ExpandDirection", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.ExpandDirection));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public LinearClipper() 
        {
        }
		#endregion // Constructors


        #region Properties

		/// <summary>
		/// Gets or sets the ExpandDirection.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.ExpandDirection ExpandDirection
		{
			get
			{
				// Unboxes to the enum; a null from GetProperty throws NullReferenceException.
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.ExpandDirection)GetProperty(LinearClipper.ExpandDirectionProperty);
			}
			set
			{
				// Sets only the direction. RatioVisible, inherited from Clipper, is left to its
				// own descriptor.
				SetProperty(LinearClipper.ExpandDirectionProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // Same Input toolkit assembly and Primitives namespace as the Clipper base wrapper.
            return "System.Windows.Controls.Primitives.LinearClipper, System.Windows.Controls.Input.Toolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
