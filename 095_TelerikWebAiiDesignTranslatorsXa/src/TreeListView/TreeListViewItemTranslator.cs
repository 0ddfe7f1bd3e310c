using System;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    /// <summary>
    /// A Translator for the RadTreeListViewItem, responsible for translating actions
    /// </summary>
    public class TreeListViewItemTranslator : Common.RadControlActionTranslatorBase, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Gets the locator of the control
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Built once on first access and reused on later calls.
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression(new string[] {"XamlTagBase=radtreelistviewitem"}) };  
                }
                return findExpressions;                
            }
        }   

        /// <summary>
        /// Gets the type of the control that the translator is for.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(RadTreeListViewItem); }
        }

        /// <summary>
        /// Gets the locators of the parent control
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(TreeListViewTranslator) };
            }
        }

        /// <summary>
        /// Gets the string verifications that the translated control supports.
        /// </summary>
        /// <returns>Array of verifications that the translated control supports.</returns>
        public Type[] GetVerifications()
        {
            return new Type[] {
				typeof(ItemIntegerPropertyVerification), 
				typeof(ItemIsOrIsNotVerification)
			};
        }

        /// <summary>
        /// Overrides the translate command method
        /// </summary>
        /// <param name="translatorLocatorElement">The element that the command was applied</param>
        /// <param name="command">The command to translate</param>
        /// <param name="recordedDescriptor">The translated action descriptor</param>
        /// <returns>A value indicating whether the control was translated by this translator or not</returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == System.Windows.Forms.MouseButtons.Left)
            {
                RadTreeListViewItem item = translatorLocatorElement.CastAs<RadTreeListViewItem>(); ;
                FrameworkElement element = (FrameworkElement)command.Element;
                // The clicked element is walked up to a ToggleButton, so clicks on the expander's
                // inner parts also count.
                ToggleButton expander = element.Parent<ToggleButton>();
                // The expander must be named "Expander" and lie inside this item, so that toggle
                // buttons in cell content or nested rows are not taken as this row's expander.
                if (expander != null && expander.Name.Equals("Expander") && Common.XamlTranslatorHelper.IsParentByXamlTag(expander, translatorLocatorElement))
                {
                    // The state is read before the click takes effect, so an expanded row records
                    // Collapse and a collapsed one records Expand.
                    Common.ExpandCollapseActionType action = item.IsExpanded ? Common.ExpandCollapseActionType.Collapse : Common.ExpandCollapseActionType.Expand;

                    recordedDescriptor = new TreeListViewItemExpandCollapseAction(translatorLocatorElement, item.ItemIndex, action);
                    return true;
                }
            }

            // Other clicks on the item record nothing here; cell clicks are handled by the cell
            // translator.
            recordedDescriptor = null;
            return false;
        }
    }
}
