/*
 * Wraps the WPFToolkit data grid row header, a ButtonBase wrapper with three added typed
 * properties. Each getter casts the result of the inherited GetProperty for its static descriptor,
 * and each setter passes the value to SetProperty. GetRealType names the toolkit type.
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
    ///  Control implementing IDataGridRowHeader
    /// </summary>
	public class DataGridRowHeader
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.ButtonBase 
    {
        #region AutomationProperties

        /// <summary>
        /// SeparatorBrush and SeparatorVisibility reuse the names and types of the
        /// DataGridHeaderBorder descriptors. They are still separate static instances, and the
        /// accessors below use only these ones.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            SeparatorBrushProperty = new AutomationProperty(
            "SeparatorBrush", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Brush));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SeparatorVisibilityProperty = new AutomationProperty(
			"SeparatorVisibility", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Visibility));
		/// <summary>
		/// The only bool descriptor here; its getter unboxes, so a null value throws rather than
		/// reading as false.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			IsRowSelectedProperty = new AutomationProperty(
			"IsRowSelected", typeof(System.Boolean));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public DataGridRowHeader() 
        {
        }
		#endregion // Constructors


        #region Properties

		/// <summary>
		/// Gets or sets the SeparatorBrush.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Brush SeparatorBrush
		{
			get
			{
				// Casts to the Brush type declared in this namespace, the same type the descriptor
				// above was built with.
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.Brush)GetProperty(DataGridRowHeader.SeparatorBrushProperty);
			}
			set
			{
				SetProperty(DataGridRowHeader.SeparatorBrushProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SeparatorVisibility.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Visibility SeparatorVisibility
		{
			get
			{
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.Visibility)GetProperty(DataGridRowHeader.SeparatorVisibilityProperty);
			}
			set
			{
				SetProperty(DataGridRowHeader.SeparatorVisibilityProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the IsRowSelected.
		/// </summary>
		public System.Boolean IsRowSelected
		{
			get
			{
				// Unboxing to bool throws NullReferenceException if GetProperty returns null.
				return (System.Boolean)GetProperty(DataGridRowHeader.IsRowSelectedProperty);
			}
			set
			{
				// Writes only the flag through SetProperty. This class does not select the row or
				// change any other row's state.
				SetProperty(DataGridRowHeader.IsRowSelectedProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // Lives in the WPFToolkit Primitives namespace, alongside the data grid presenters,
            // not in the namespace used by DataGridHeaderBorder.
            return "Microsoft.Windows.Controls.Primitives.DataGridRowHeader, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
