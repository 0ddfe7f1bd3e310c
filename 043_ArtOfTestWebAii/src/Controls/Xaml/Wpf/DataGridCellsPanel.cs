/*
 * Gives the WPFToolkit data grid cells panel its own wrapper type. It adds no properties or
 * methods to the VirtualizingPanel wrapper; only the type name that GetRealType returns
 * distinguishes it.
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
    ///  Control implementing IDataGridCellsPanel
    /// </summary>
	public class DataGridCellsPanel
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.VirtualizingPanel 
    {
        #region AutomationProperties

        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public DataGridCellsPanel() 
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
            // Names the type in the WPFToolkit Microsoft.Windows.Controls namespace itself, not in
            // the Primitives sub-namespace that the data grid presenters use.
            return "Microsoft.Windows.Controls.DataGridCellsPanel, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
