/*
 * Drives one breadcrumb item. Expand clicks its DropDownPart toggle, Items lists the breadcrumb
 * items found under it, and SelectItem clicks one of them. Both methods return this so calls can
 * be chained, as in item.Expand().SelectItem(0). Each lookup refreshes or searches again, so
 * results follow the live tree.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class RadBreadcrumbBarItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public RadBreadcrumbBarItem()
        {
        }

        public RadBreadcrumbBarItem Expand()
        {
            base.Refresh();
            base.Find.ByName<RadToggleButton>("DropDownPart").User.Click();
            return this;
        }

        public IList<RadBreadcrumbBarItem> Items
        {
            get
            {
                base.Refresh();
                return base.Find.AllByType<RadBreadcrumbBarItem>();
            }
        }

        public RadButton ButtonPart
        {
            get
            {
                return base.Find.ByName<RadButton>("ButtonPart");
            }
        }

        public RadToggleButton DropDownPart
        {
            get
            {
                return base.Find.ByName<RadToggleButton>("DropDownPart");
            }
        }

        /// <summary>
        /// The index points into the list from Items, which refreshes the control again. An index
        /// equal to or greater than the list's count makes the indexer fail before any click
        /// happens.
        /// </summary>
        public RadBreadcrumbBarItem SelectItem(int itemIndex)
        {
            base.Refresh();
            this.Items[itemIndex].User.Click();
            return this;
        }

        public RadSplitButton SplitButton
        {
            get
            {
                return base.Find.ByName<RadSplitButton>("SplitButton");
            }
        }

        public string Text
        {
            get
            {
                return base.Find.ByType<ArtOfTest.WebAii.Controls.Xaml.Wpf.TextBlock>().Text;
            }
        }

        public override string XamlTag
        {
            get
            {
                return "radbreadcrumbbaritem";
            }
        }
    }
}
