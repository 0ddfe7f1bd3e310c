/*
 * Gives the WPFToolkit selective scrolling grid its own wrapper type. It adds no members to the
 * Grid wrapper; only the type name that GetRealType returns distinguishes it from a plain grid.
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
    ///  Control implementing ISelectiveScrollingGrid
    /// </summary>
	public class SelectiveScrollingGrid
		: ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid 
    {
        #region AutomationProperties

        #endregion // AutomationProperties


		#region Methods

		#endregion // Methods
		

        #region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public SelectiveScrollingGrid() 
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
            // Lives in the WPFToolkit Primitives namespace, like the row header and presenter
            // wrappers.
            return "Microsoft.Windows.Controls.Primitives.SelectiveScrollingGrid, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion
    }
}
