/*
 * Wraps the input toolkit rating control, adding four typed properties to the ItemsControl
 * wrapper. Each accessor passes its own static descriptor to the inherited GetProperty or
 * SetProperty and casts to the declared type. RatingItem wraps the individual items.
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
    ///  Control implementing IRating
    /// </summary>
	public class Rating
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl 
    {
        #region AutomationProperties

        /// <summary>
        /// ItemCount is a descriptor of its own. Nothing in this class ties it to the number of
        /// items that the ItemsControl base exposes.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            ItemCountProperty = new AutomationProperty(
            "ItemCount", typeof(System.Int32));
		/// <summary>
		/// Separate from RatingItem.IsReadOnlyProperty, which holds the flag for each individual
		/// item.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			IsReadOnlyProperty = new AutomationProperty(
			"IsReadOnly", typeof(System.Boolean));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SelectionModeProperty = new AutomationProperty(
			"SelectionMode", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.RatingSelectionMode));
		/// <summary>
		/// Declared as a nullable double, so null is a valid value for this property.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			ValueProperty = new AutomationProperty(
			"Value", typeof(System.Nullable<System.Double>));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public Rating() 
        {
        }
		#endregion // Constructors


        #region Properties

		/// <summary>
		/// Gets or sets the ItemCount.
		/// </summary>
		public System.Int32 ItemCount
		{
			get
			{
				// Unboxes to int; a null result throws instead of reading as zero.
				return (System.Int32)GetProperty(Rating.ItemCountProperty);
			}
			set
			{
				// Passed through unchecked, so zero or a negative count reaches SetProperty as
				// given.
				SetProperty(Rating.ItemCountProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the IsReadOnly.
		/// </summary>
		public System.Boolean IsReadOnly
		{
			get
			{
				return (System.Boolean)GetProperty(Rating.IsReadOnlyProperty);
			}
			set
			{
				SetProperty(Rating.IsReadOnlyProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SelectionMode.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.RatingSelectionMode SelectionMode
		{
			get
			{
				// RatingSelectionMode resolves to the type in this namespace, distinct from the
				// AccordionSelectionMode used by Accordion.
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.RatingSelectionMode)GetProperty(Rating.SelectionModeProperty);
			}
			set
			{
				SetProperty(Rating.SelectionModeProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the Value.
		/// </summary>
		public System.Nullable<System.Double> Value
		{
			get
			{
				// Casting null to a nullable double yields an empty value. Unlike the int and bool
				// getters above, this one does not throw when GetProperty returns null.
				return (System.Nullable<System.Double>)GetProperty(Rating.ValueProperty);
			}
			set
			{
				// Null and out-of-range numbers are both passed to SetProperty unchanged. This
				// class does not clamp to ItemCount or update each RatingItem.DisplayValue.
				SetProperty(Rating.ValueProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // Points into the Input toolkit assembly, not the Layout one used by the accordion
            // wrappers.
            return "System.Windows.Controls.Rating, System.Windows.Controls.Input.Toolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
