/*
 * Wraps the toolkit accordion type named in GetRealType so tests can read and set its state. Five
 * static AutomationProperty descriptors each pair a property name with a value type. Each typed
 * property passes its descriptor to the inherited GetProperty or SetProperty and casts the result
 * to the matching type. Item handling comes from the ItemsControl wrapper this class derives from,
 * not from code here.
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
    ///  Control implementing IAccordion
    /// </summary>
	public class Accordion
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl 
    {
        #region AutomationProperties

        /// <summary>
        /// Descriptors are static, so one instance per property is shared by every Accordion
        /// wrapper. The Type given here pairs with the cast in the matching getter, and that cast
        /// throws InvalidCastException when the returned object is of another type.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            ExpandDirectionProperty = new AutomationProperty(
            "ExpandDirection", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.ExpandDirection));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SelectionModeProperty = new AutomationProperty(
			"SelectionMode", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.AccordionSelectionMode));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SelectedIndexProperty = new AutomationProperty(
			"SelectedIndex", typeof(System.Int32));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SelectionSequenceProperty = new AutomationProperty(
			"SelectionSequence", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.SelectionSequence));
		/// <summary>
		/// This is the only descriptor here whose value is a reference type, an interface list of
		/// int. Its getter's cast therefore passes a null through instead of throwing.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SelectedIndicesProperty = new AutomationProperty(
			"SelectedIndices", typeof(System.Collections.Generic.IList<System.Int32>));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public Accordion() 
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
				// The cast unboxes the object from GetProperty into the enum. Because the enum is
				// a value type, a null result throws NullReferenceException here instead of giving
				// a default direction.
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.ExpandDirection)GetProperty(Accordion.ExpandDirectionProperty);
			}
			set
			{
				SetProperty(Accordion.ExpandDirectionProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SelectionMode.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.AccordionSelectionMode SelectionMode
		{
			get
			{
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.AccordionSelectionMode)GetProperty(Accordion.SelectionModeProperty);
			}
			set
			{
				SetProperty(Accordion.SelectionModeProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SelectedIndex.
		/// </summary>
		public System.Int32 SelectedIndex
		{
			get
			{
				// The int is unboxed as is, with no check against the number of items. A value of
				// -1 or one past the last index comes back unchanged.
				return (System.Int32)GetProperty(Accordion.SelectedIndexProperty);
			}
			set
			{
				// The index goes to SetProperty unchecked. This class never compares it with the
				// item count or with SelectedIndices.
				SetProperty(Accordion.SelectedIndexProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SelectionSequence.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.SelectionSequence SelectionSequence
		{
			get
			{
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.SelectionSequence)GetProperty(Accordion.SelectionSequenceProperty);
			}
			set
			{
				SetProperty(Accordion.SelectionSequenceProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SelectedIndices.
		/// </summary>
		public System.Collections.Generic.IList<System.Int32> SelectedIndices
		{
			get
			{
				// Being a reference cast, this returns null rather than throwing when GetProperty
				// yields null, so callers must check before enumerating.
				return (System.Collections.Generic.IList<System.Int32>)GetProperty(Accordion.SelectedIndicesProperty);
			}
			set
			{
				SetProperty(Accordion.SelectedIndicesProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // An assembly-qualified name: the full type name, then the assembly name, version,
            // culture and public key token, separated by commas. It identifies one exact build of
            // the layout toolkit assembly.
            return "System.Windows.Controls.Accordion, System.Windows.Controls.Layout.Toolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
