/*
 * Gives the WPFToolkit data grid rows presenter its own wrapper type. It derives from the
 * VirtualizingStackPanel wrapper, adds no members, and differs only in the type name that
 * GetRealType reports.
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
    ///  Control implementing IDataGridRowsPresenter
    /// </summary>
	public class DataGridRowsPresenter
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.VirtualizingStackPanel 
    {
        #region AutomationProperties

        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public DataGridRowsPresenter() 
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
            // Shares the WPFToolkit Primitives namespace with the cells, column headers and
            // details presenter wrappers.
            return "Microsoft.Windows.Controls.Primitives.DataGridRowsPresenter, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
