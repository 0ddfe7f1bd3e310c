/*
 * Wraps one toolkit accordion item for automation, adding three typed properties to the
 * HeaderedContentControl wrapper. Each property reads or writes through the inherited GetProperty
 * and SetProperty, keyed by a static descriptor declared in this class. GetRealType names the
 * toolkit type this wrapper maps to.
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
    ///  Control implementing IAccordionItem
    /// </summary>
	public class AccordionItem
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.HeaderedContentControl 
    {
        #region AutomationProperties

        /// <summary>
        /// This descriptor is separate from Accordion.ExpandDirectionProperty, though it carries
        /// the same name and type. The getter and setter below use only this one, qualified by the
        /// AccordionItem class name.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            ExpandDirectionProperty = new AutomationProperty(
            "ExpandDirection", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.ExpandDirection));
		/// <summary>
		/// Declared with a bool type, so its getter unboxes to bool; a null result throws instead
		/// of reading as false.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			IsSelectedProperty = new AutomationProperty(
			"IsSelected", typeof(System.Boolean));
		/// <summary>
		/// Size resolves to the type declared in this namespace, and the getter casts to that same
		/// type.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			ContentTargetSizeProperty = new AutomationProperty(
			"ContentTargetSize", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Size));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public AccordionItem() 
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
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.ExpandDirection)GetProperty(AccordionItem.ExpandDirectionProperty);
			}
			set
			{
				// The direction goes to SetProperty unchecked. This class does not compare it with
				// the owning Accordion's ExpandDirection.
				SetProperty(AccordionItem.ExpandDirectionProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the IsSelected.
		/// </summary>
		public System.Boolean IsSelected
		{
			get
			{
				return (System.Boolean)GetProperty(AccordionItem.IsSelectedProperty);
			}
			set
			{
				// This only writes the flag through SetProperty. Nothing in this class clears
				// IsSelected on sibling items or checks the owning Accordion's SelectionMode.
				SetProperty(AccordionItem.IsSelectedProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the ContentTargetSize.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Size ContentTargetSize
		{
			get
			{
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.Size)GetProperty(AccordionItem.ContentTargetSizeProperty);
			}
			set
			{
				SetProperty(AccordionItem.ContentTargetSizeProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // The item lives in the same layout toolkit assembly and namespace as the Accordion
            // wrapper's target type.
            return "System.Windows.Controls.AccordionItem, System.Windows.Controls.Layout.Toolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
