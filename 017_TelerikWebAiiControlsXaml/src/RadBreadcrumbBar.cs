/*
 * Wraps a breadcrumb bar for UI tests and exposes the RadBreadcrumbBarItem elements under it.
 */
using System.Collections.Generic;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with RadBreadcrumbBar.</summary>
	public class RadBreadcrumbBar : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields

		#endregion

		#region Public Properties

        public System.Collections.Generic.IList<RadBreadcrumbBarItem> RadBreadcrumbBarItems
        {
            get
            {
                // Refresh runs before the search so the list reflects the tree as it is now, for
                // instance after an item has been expanded or selected.
                this.Refresh();
                return Find.AllByType<RadBreadcrumbBarItem>();
            }
        }

        public override string XamlTag
		{
			get
			{
				return "radbreadcrumbbar";
			}
		}
		#endregion
	}
}
