/*
 * Recording translator for RadMenuItem elements. Locators finds items by their radmenuitem tag,
 * and ParentLocators names MenuTranslator and ContextMenuTranslator. TranslateCommand turns a left
 * mouse-down on an item into an ItemClickAction labelled with the item's text or name, and
 * GetVerifications lists the verification types available for an item.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Menu
{
    using System;
    using System.Windows.Forms;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.UI;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    public class MenuItemTranslator : RadControlActionTranslatorBase, ArtOfTest.Common.Design.Extensibility.IVerificationProvider
    {
        #region Fields
        /// <summary>
        /// Null until Locators is first read; after that it holds the cached locator array.
        /// </summary>
        private IFindExpression[] findExpressions = null;
        #endregion

        public override IFindExpression[] Locators
        {
            get
            {
                // Built on first access; every later read returns the same array instance.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression(new string[] { "XamlTagBase=radmenuitem" }) };
                }
                return findExpressions;    
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadMenuItem);
            }
        }

        public override string Name
        {
            get { return "RadMenuItem"; }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { 
                    typeof(MenuTranslator), 
                    typeof(ContextMenuTranslator) 
                };
            }    
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned on every path, so it starts as null and stays
            // null when the command is not handled.
            recordedDescriptor = null;

            // Only a left-button MouseDown is recorded; right clicks, mouse-ups and all other
            // commands return false.
            if (command.Type == XamlCapturedCommand.CommandKind.MouseDown &&
                command.Button == MouseButtons.Left)
            {
                IRadMenuItem menuItem = translatorLocatorElement.CastAs<IRadMenuItem>();
                string itemName = null;
                // The label prefers ItemText if it is non-empty, then Name if it is non-empty, and
                // otherwise stays null. For example, empty text with the Name "saveItem" gives
                // "saveItem".
                if (!string.IsNullOrEmpty(menuItem.ItemText))
                {
                    itemName = menuItem.ItemText;
                }
                else if (!string.IsNullOrEmpty(menuItem.Name))
                {
                    itemName = menuItem.Name;
                }
                recordedDescriptor = new ItemClickAction(translatorLocatorElement, itemName);
                return true;
            }

            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] {           
                    typeof(MenuItemStringPropertyVerification),
                    typeof(MenuItemIntegerPropertyVerification),
                    typeof(MenuItemIsOrIsNotVerification),
                    typeof(ItemStaysOpenOnClickVerification),
            };
        }
    }
}
