/*
 * Quick task for an is or is-not check of whether a menu item is highlighted. Initialize records
 * the highlight state and the item's text. The text is quoted into the descriptor's leading label,
 * so the check names the item it applies to.
 */
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using System.Media;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    public class ItemIsHighlightedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Item text captured in Initialize. Until then it is null, which string.Format renders as
        /// empty, giving ''.
        /// </summary>
        string itemText;
        protected override string PropertyDescription
        {
            get
            {
                return "highlighted";
            }
        }

        protected override string DescriptionStart
        {
            get
            {
                // For an item whose text is Open, this yields 'Open' in single quotes.
                return string.Format("'{0}'", this.itemText);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes DescriptionStart as well as PropertyDescription, so the verification shows
            // which item it refers to.
            return new MenuItemIsOrIsNotVerification(this.ControlElement, this.Value, "IsHighlighted", this.DescriptionStart , this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fElement = (FrameworkElement)currentElement;
            RadMenuItem FoundItem = fElement.CastAs<RadMenuItem>();
            bool isItemHighlighted = FoundItem.IsHighlighted;
            // The text is read from the same wrapper as the highlight state, so the label and the
            // expected value describe the same item.
            this.itemText = FoundItem.ItemText;
            base.Initialize("radmenuitem", fElement, isItemHighlighted);
            return true;
        }
    }
}
