/*
 * Wraps the WPFToolkit data grid header border, adding eight typed properties to the Border
 * wrapper. Every property follows one pattern: a static AutomationProperty supplies the name and
 * value type, the getter casts what the inherited GetProperty returns, and the setter hands the
 * value to SetProperty. GetRealType supplies the assembly-qualified type name.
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
    ///  Control implementing IDataGridHeaderBorder
    /// </summary>
	public class DataGridHeaderBorder
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.Border 
    {
        #region AutomationProperties

        /// <summary>
        /// Four of the eight descriptors in this class are bool. Their getters unbox, so a null
        /// from GetProperty throws rather than reading as false.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty
            IsHoveredProperty = new AutomationProperty(
            "IsHovered", typeof(System.Boolean));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			IsPressedProperty = new AutomationProperty(
			"IsPressed", typeof(System.Boolean));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			IsClickableProperty = new AutomationProperty(
			"IsClickable", typeof(System.Boolean));
		/// <summary>
		/// Uses the framework ListSortDirection enum directly, whereas Orientation, Brush and
		/// Visibility resolve to types declared in this namespace.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SortDirectionProperty = new AutomationProperty(
			"SortDirection", typeof(System.ComponentModel.ListSortDirection));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			IsSelectedProperty = new AutomationProperty(
			"IsSelected", typeof(System.Boolean));
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			OrientationProperty = new AutomationProperty(
			"Orientation", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Orientation));
		/// <summary>
		/// Brush resolves to the type declared in this namespace, and the getter casts to that same
		/// type; changing one without the other breaks the cast.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SeparatorBrushProperty = new AutomationProperty(
			"SeparatorBrush", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Brush));
		/// <summary>
		/// This name and type match DataGridRowHeader.SeparatorVisibilityProperty, but the two are
		/// distinct static instances owned by separate classes.
		/// </summary>
		public static ArtOfTest.WebAii.Silverlight.AutomationProperty
			SeparatorVisibilityProperty = new AutomationProperty(
			"SeparatorVisibility", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Visibility));
        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public DataGridHeaderBorder() 
        {
        }
		#endregion // Constructors


        #region Properties

		/// <summary>
		/// Gets or sets the IsHovered.
		/// </summary>
		public System.Boolean IsHovered
		{
			get
			{
				// Unboxing to bool throws on a null result, so a missing IsHovered value surfaces
				// as an exception.
				return (System.Boolean)GetProperty(DataGridHeaderBorder.IsHoveredProperty);
			}
			set
			{
				// This setter calls only SetProperty; no mouse movement is produced by this class.
				SetProperty(DataGridHeaderBorder.IsHoveredProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the IsPressed.
		/// </summary>
		public System.Boolean IsPressed
		{
			get
			{
				return (System.Boolean)GetProperty(DataGridHeaderBorder.IsPressedProperty);
			}
			set
			{
				// Like IsHovered, writing IsPressed goes only through SetProperty, with no
				// simulated press from this class.
				SetProperty(DataGridHeaderBorder.IsPressedProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the IsClickable.
		/// </summary>
		public System.Boolean IsClickable
		{
			get
			{
				return (System.Boolean)GetProperty(DataGridHeaderBorder.IsClickableProperty);
			}
			set
			{
				// Writes the flag only. Clicking the header afterwards relies on input code
				// outside this class.
				SetProperty(DataGridHeaderBorder.IsClickableProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SortDirection.
		/// </summary>
		public System.ComponentModel.ListSortDirection SortDirection
		{
			get
			{
				// ListSortDirection is a value type, so the cast unboxes it and a null from
				// GetProperty throws here.
				return (System.ComponentModel.ListSortDirection)GetProperty(DataGridHeaderBorder.SortDirectionProperty);
			}
			set
			{
				// The direction is passed to SetProperty as given. This class does not reorder any
				// rows or update other column headers.
				SetProperty(DataGridHeaderBorder.SortDirectionProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the IsSelected.
		/// </summary>
		public System.Boolean IsSelected
		{
			get
			{
				return (System.Boolean)GetProperty(DataGridHeaderBorder.IsSelectedProperty);
			}
			set
			{
				SetProperty(DataGridHeaderBorder.IsSelectedProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the Orientation.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Orientation Orientation
		{
			get
			{
				// Orientation resolves to the type in this namespace, not to a framework enum, and
				// the cast must name that same type.
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.Orientation)GetProperty(DataGridHeaderBorder.OrientationProperty);
			}
			set
			{
				SetProperty(DataGridHeaderBorder.OrientationProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SeparatorBrush.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Brush SeparatorBrush
		{
			get
			{
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.Brush)GetProperty(DataGridHeaderBorder.SeparatorBrushProperty);
			}
			set
			{
				SetProperty(DataGridHeaderBorder.SeparatorBrushProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the SeparatorVisibility.
		/// </summary>
		public ArtOfTest.WebAii.Controls.Xaml.Wpf.Visibility SeparatorVisibility
		{
			get
			{
				return (ArtOfTest.WebAii.Controls.Xaml.Wpf.Visibility)GetProperty(DataGridHeaderBorder.SeparatorVisibilityProperty);
			}
			set
			{
				SetProperty(DataGridHeaderBorder.SeparatorVisibilityProperty, value);
			}
		}

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // Names the type directly in the WPFToolkit Microsoft.Windows.Controls namespace, not
            // in its Primitives sub-namespace.
            return "Microsoft.Windows.Controls.DataGridHeaderBorder, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
