/*
 * Gives the WPFToolkit data grid cells presenter its own wrapper type. It adds nothing to the
 * ItemsControl wrapper, so items and state are read through inherited members; only the type name
 * from GetRealType is its own.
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
    ///  Control implementing IDataGridCellsPresenter
    /// </summary>
	public class DataGridCellsPresenter
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl 
    {
        #region AutomationProperties

        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public DataGridCellsPresenter() 
        {
        }
		#endregion // Constructors


        #region Properties

        #endregion // Properties

        #region Serialized Type

        /// <summary>        
		/// Returns the type this control object maps to.
        /// </summary>
        public override string GetRealType()
        {
            // Lives in the Primitives sub-namespace of WPFToolkit, like the column headers,
            // details and rows presenters.
            return "Microsoft.Windows.Controls.Primitives.DataGridCellsPresenter, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
