/*
 * Wraps one breadcrumb item for UI tests, giving access to its text, its split button parts and
 * the nested items under it. Expand and SelectItem refresh the element, act through a simulated
 * mouse click and return this same item. This lets calls be chained, for example
 * item.Expand().SelectItem(0).
 */
using System.Collections.Generic;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;


namespace Telerik.WebAii.Controls.Xaml{ 
	/// <summary>
	/// Represents a control that provides members for working with RadBreadcrumbBarItem.</summary>
	public class RadBreadcrumbBarItem : Control
	{
		#region General-Constructors
		
		#endregion

		#region Private Fields

		#endregion

        #region Public Properties

        public string Text
		{
			get
			{
				// Text is taken from the first TextBlock found under the item.
				return Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Text;
			}
		}

        public RadSplitButton SplitButton
        {
            get
            {
                return Find.ByName<RadSplitButton>("SplitButton");
            }
        }

        public RadButton ButtonPart
        {
            get
            {
                return Find.ByName<RadButton>("ButtonPart");
            }
        }

        public RadToggleButton DropDownPart
        {
            get
            {
                return Find.ByName<RadToggleButton>("DropDownPart");
            }
        }

        public System.Collections.Generic.IList<RadBreadcrumbBarItem> Items
        {
            get
            {
                this.Refresh();
                return Find.AllByType<RadBreadcrumbBarItem>();
            }
        }

        public RadBreadcrumbBarItem Expand()
        {
            this.Refresh();
            // Clicks the part named DropDownPart, the same element the DropDownPart property
            // returns.
            Find.ByName<RadToggleButton>("DropDownPart").User.Click();
            return this;
        }

        public RadBreadcrumbBarItem SelectItem(int itemIndex)
        {
            this.Refresh();
            // Items refreshes and searches again, so an index outside the resulting list makes the
            // indexer throw; index 0 clicks the first nested item found.
            Items[itemIndex].User.Click();
            return this;
        }

        public override string XamlTag
		{
			get
			{
				return "radbreadcrumbbaritem";
			}
		}
		#endregion
	}
}
