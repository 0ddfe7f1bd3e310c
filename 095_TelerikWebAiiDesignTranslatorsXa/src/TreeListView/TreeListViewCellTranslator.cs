using System;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Windows.Forms;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    /// <summary>
    /// A Translator for the RadCell, responsible for translating actions
    /// </summary>
    public class TreeListViewCellTranslator : Common.RadControlActionTranslatorBase, IVerificationProvider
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
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression(new string[] {"XamlTagBase=radcell"}) };  
                }
                return findExpressions;                
            }
        }    

        /// <summary>
        /// Gets the type of the control that the translator is for.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(RadCell);
            }
        }

        /// <summary>
        /// Gets the types of the parent control locators
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(TreeListViewItemTranslator) };
            }
        }

        /// <summary>
        /// Gets the string verifications that the translated control supports.
        /// </summary>
        /// <returns>Array of verifications that the translated control supports.</returns>
        public Type[] GetVerifications()
        {
            return new Type[]
            {
                typeof(CellStringPropertyVerification),
                typeof(CellIntegerPropertyVerification),
                typeof(CellIsOrIsNotVerification),
            };
        }

        /// <summary>
        /// Overrides the translate command method
        /// </summary>
        /// <param name="translatorLocatorElement">The element that the command is recorde don</param>
        /// <param name="command">The command to transalte</param>
        /// <param name="recordedDescriptor">The translated action descriptor</param>
        /// <returns>A value indicating whether the control was translated by this translator or not</returns>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Only a plain left click is recorded.
            if (command.Type == XamlCapturedCommand.CommandKind.Click && command.Button == MouseButtons.Left)
            {
                // A cell click is recorded as selecting its row, so the action targets the parent
                // item and stores the item's index, not the cell's.
                RadTreeListViewItem item = translatorLocatorElement.Parent<RadTreeListViewItem>();
                recordedDescriptor = new TreeListViewItemSelectAction(item, item.ItemIndex);
                return true;
            }

            // Other commands are left for other translators.
            recordedDescriptor = null;
            return false;
        }
    }
}
