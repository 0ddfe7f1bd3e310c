/*
 * Wraps a RadToolBar as a WebAii container control, located by div elements whose class contains
 * 'RadToolBar RadToolBar_'. Every item lookup searches this container for
 * RadToolBarItemHtmlControl children. AllItems returns every item, FindItem returns one match for
 * a predicate, and FindItems returns all matches. The text, value and level helpers are built on
 * these lookups. Orientation and the client-side locator go through the toolbar's client object,
 * found by $find on the toolbar's ID.
 */
namespace Telerik.Web.UI.Translators.RadToolBar
{
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;

    public class RadToolBarHtmlControl : HtmlContainerControl
    {
        FindParam slocator;

        public RadToolBarHtmlControl(Element element) : base(element) { this.InitializeToolBarLocator(); }

        public RadToolBarHtmlControl() { this.InitializeToolBarLocator(); }

        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", this.ID); }
        }

        public override FindParam Locator { get { return this.slocator; } }

        public IList<RadToolBarItemHtmlControl> AllItems
        {
            // Copies the found controls into a new list on each call, so a list already returned
            // does not follow later page changes.
            get { return new List<RadToolBarItemHtmlControl>(this.Find.AllControls<RadToolBarItemHtmlControl>()); }
        }

        public IList<RadToolBarItemHtmlControl> RootItems
        {
            // Root items are the items at level 0.
            get { return this.FindItemsByLevel(0); }
        }

        public int Orientation
        {
            get
            {
                string method1 = "get_orientation()";
                return CallMethod<int>(method1);
            }
            set
            {
                // The value is sent quoted, for example set_orientation('1').
                string method1 = string.Format("set_orientation('{0}')", value);
                // The result is discarded; the call only runs the client-side setter.
                CallMethod<int>(method1);
            }
        }

        public RadToolBarItemHtmlControl FindItemByText(string itemText)
        {
            // Uses ordinal, case-sensitive string equality.
            return this.FindItem(delegate(RadToolBarItemHtmlControl item) { return item.Text == itemText; });
        }

        public RadToolBarItemHtmlControl FindItemByValue(string itemValue)
        {
            return this.FindItem(delegate(RadToolBarItemHtmlControl item) { return item.ItemValue == itemValue; });
        }

        public RadToolBarItemHtmlControl FindItem(System.Predicate<RadToolBarItemHtmlControl> predicate)
        {
            return this.Find.ByCustom<RadToolBarItemHtmlControl>(predicate);
        }

        public IList<RadToolBarItemHtmlControl> FindItemsByLevel(int level)
        {
            return this.FindItems(delegate(RadToolBarItemHtmlControl item) { return item.Level == level; });
        }

        public IList<RadToolBarItemHtmlControl> FindItems(System.Predicate<RadToolBarItemHtmlControl> predicate)
        {
            return new List<RadToolBarItemHtmlControl>(this.Find.AllByCustom(predicate));
        }

        public override void AssignElement(Element element)
        {
            base.AssignElement(element);

            this.ValidateControl();
        }

        private void InitializeToolBarLocator()
        {
            // The ~ makes this a partial match on the class attribute, so a class carrying a skin
            // suffix after RadToolBar_ still qualifies.
            this.slocator = new FindParam(new string[] { "class=~RadToolBar RadToolBar_" });
            this.slocator.TagName = "div";
        }
    }
}
