/*
 * Wraps one item of the input toolkit rating control. It is a ButtonBase wrapper with two added
 * properties, DisplayValue and IsReadOnly, each read and written through the inherited GetProperty
 * and SetProperty.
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
    ///  Control implementing IRatingItem
    /// </summary>
	public class RatingItem
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.ButtonBase 
    {
        #region AutomationProperties

        /// <summary>
        /// A plain double, unlike Rating.Value, which is nullable.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            DisplayValueProperty = new AutomationProperty(
            "DisplayValue", typeof(System.Double));
		/// <summary>
		/// Separate from Rating.IsReadOnlyProperty. This class reads and writes the flag for each
		/// item, while Rating's getter uses its own descriptor.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			IsReadOnlyProperty = new AutomationProperty(
			"IsReadOnly", typeof(System.Boolean));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public RatingItem() 
        {
        }
		#endregion // Constructors


        #region Properties

		/// <summary>
		/// Gets or sets the DisplayValue.
		/// </summary>
		public System.Double DisplayValue
		{
			get
			{
				// Unboxes to double, so a null result throws rather than reading as zero.
				return (System.Double)GetProperty(RatingItem.DisplayValueProperty);
			}
			set
			{
				// Writes only this item's value. Nothing here updates Rating.Value or the other
				// items.
				SetProperty(RatingItem.DisplayValueProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the IsReadOnly.
		/// </summary>
		public System.Boolean IsReadOnly
		{
			get
			{
				return (System.Boolean)GetProperty(RatingItem.IsReadOnlyProperty);
			}
			set
			{
				// Setting this does not change the parent Rating's IsReadOnly; the two are stored
				// under different descriptors.
				SetProperty(RatingItem.IsReadOnlyProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // Same Input toolkit assembly and namespace as the Rating wrapper.
            return "System.Windows.Controls.RatingItem, System.Windows.Controls.Input.Toolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
