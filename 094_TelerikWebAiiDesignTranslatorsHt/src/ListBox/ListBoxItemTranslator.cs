using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Drawing;
using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;

namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    /// <summary>
    /// Listbox item Translator class.
    /// </summary>
    public class ListBoxItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built lazily on first access and then reused for the translator's lifetime.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Gets the locators to be used when searching fot the RadListBoxItem
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The class match is a partial one, so an li with any class containing rlbItem
                // qualifies.
                if (findExpressions == null)
                {
                    /// We need to look for the <li> node which is a child element of the RadListBox <ul>
                    HtmlFindExpression findByClass = new HtmlFindExpression(new string[] { "class=~rlbItem", "tagname=li" });
                    findExpressions = new HtmlFindExpression[] { findByClass };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// This property should always return the root locator type that this translator can locate.
        /// </summary> 
        public override System.Type[] ParentLocators
        {
            get
            {
                return new System.Type[] { typeof(ListBoxTranslator) };
            }
        }

        /// <summary>
        /// This the type of the HtmlControl that this translator 
        /// supports/translates.
        /// </summary>
        public override System.Type ControlType
        {
            get
            {
                return typeof(RadListBoxItem);
            }
        }

        /// <summary>
        /// This method is called when the runtime browser has completed a navigation and any 
        /// element on the current window needs to be translated into the corresponding
        /// action descriptor.
        /// 
        /// </summary>
        /// <param name="translatorLocatorElement">An element pointing to the center of the 
        /// Supported and locatable custom control</param>
        /// <param name="command">Description of the browser command that was applied on the 
        /// target element.</param>
        /// <param name="recordedDescriptor">[out] An instance of an action descriptor that represents the translated 
        /// browser command</param>
        /// <returns></returns>
        public override bool TranslateCommand(
            Element translatorLocatorElement,
            HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned on every path, including those that return false.
            recordedDescriptor = null;

            // Current element that was captured from browser.
            Element targetElement = (Element)command.Element;
            // Element2 is the drop element and may be null for commands that are not drag and
            // drop.
            Element dropElement = (Element)command.Element2;

            ElementType type = targetElement.ElementType;
            string cssClass = targetElement.CssClassAttributeValue;

            // Cast once here because the double-click, mouse and check branches all read from the
            // item.
            RadListBoxItem items = translatorLocatorElement.As<RadListBoxItem>();

            /// We should only handle here the action types supported by the RadListBoxItems, if the mouse / keyboard / value /
            /// browser type is not one of the handled types then return false and let other translators handle the recorded action.
            /// ----------------------------------
            /// if action is a double-click
            if (command.BrowserCommandType == BrowserCommandType.DoubleClick)
            {
                // Assumes every item has a RadListBox ancestor; the ParentLocators setting ties
                // this translator to ListBoxTranslator.
                RadListBox parentWithChildren = items.Parent<RadListBox>();
                // A double-click becomes a TransferFrom button step only when double-click
                // transfer is on; otherwise another translator gets it.
                if (parentWithChildren.AllowTransferOnDoubleClick)
                {
                    recordedDescriptor = new ButtonAction(translatorLocatorElement, ButtonActionType.TransferFrom);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            /////////////////////////////////////
            // if action is generated by mouse //
            /////////////////////////////////////
            else if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                /// <li> element -> We need to select the whole text
                /// from the span or image
                ///<li class="rlbItem" style="" onclick="javascript:return OnItemClick('RadListBox1',event);">
                ///<span id="listBoxAgentsRemaining_i0_LabelCell" class="rlbLabelCell">
                /// <span id="listBoxAgentsRemaining_i0_Text" class="rlbText rlbImage">Item 1</span></span>
                /// </li>

                /// Handle clicking on items
                if (type == ElementType.Span || type == ElementType.Image ||
                    type == ElementType.ListItem)
                {
                    // The recorded text is the item's text at record time and is only used in the
                    // step description.
                    recordedDescriptor = new RadListBoxItemActionDescriptor(
                                    translatorLocatorElement, ListBoxItemActionType.Select, items.Text);
                    return true;
                }
            }
            // Handle checking/unchecking items
            else if (command.BrowserCommandType == BrowserCommandType.Check)
            {
                // An exact class match, so a checkbox with extra classes besides rlbCheck is not
                // treated as an item check.
                if (type == ElementType.Input && targetElement.CssClassAttributeValue.Equals("rlbCheck"))
                {
                    // command.Data is expected to print as "True" or "False"; any other value
                    // makes bool.Parse throw.
                    bool check = bool.Parse((command.Data).ToString()); 
                    ListBoxItemActionType actionType = check ? ListBoxItemActionType.Check : ListBoxItemActionType.Uncheck;
                    recordedDescriptor = new RadListBoxItemActionDescriptor(translatorLocatorElement, actionType, items.Text);
                    return true;
                }
            }
            /// -------------------------
            /// if action is drag and drop
            else if (command.DesktopCommandType == DesktopCommandType.DragDrop)
            {

                /// <li> element -> We need to drag/drop the whole item
                /// from the span or image
                ///<li class="rlbItem" style="" onclick="javascript:return OnItemClick('RadListBox1',event);">
                ///<span id="listBoxAgentsRemaining_i0_LabelCell" class="rlbLabelCell">
                /// <span id="listBoxAgentsRemaining_i0_Text" class="rlbText rlbImage">Item 1</span></span>
                /// </li>
                if (type == ElementType.Span && cssClass.Contains("rlbText") ||
                    type == ElementType.Image && cssClass.Contains("rlbImage") ||
                    type == ElementType.ListItem && cssClass.Contains("rlbItem"))
                {
                    // Only drags starting on the item text, image or item map are taken; drags
                    // from other child nodes return false.
                    return DragAndDropVariants(translatorLocatorElement, command, ref recordedDescriptor, targetElement, dropElement);
                }
            }

            // We didn't handle this action description.
            return false;
        }

        /// <summary>
        /// DragAndDrop variants
        /// </summary>
        /// <param name="translatorLocatorElement"></param>
        /// <param name="command"></param>
        /// <param name="recordedDescriptor"></param>
        /// <param name="element"></param>
        /// <param name="element2"></param>
        /// <returns></returns>
        static bool DragAndDropVariants(Element translatorLocatorElement, CapturedCommand command,
           ref ActionDescriptor recordedDescriptor, Element element, Element element2)
        {
            /// 1. If there is a drop Element, use DragAndDropTo() 
            if (element2 != null && element2.ElementType == ElementType.ListItem)
            {
                // Preferred whenever the drop lands on an item map, because it replays without the
                // recorded coordinates.
                recordedDescriptor = new DragAndDropToElement(
                    translatorLocatorElement, element2, element2.InnerText);
                return true;
            }

            /// 2. If the drop point location has been recorded, then use DragAndDropWithOffset()
            /// with the offset relative to the element center.
            if (command.Data is DragDropWindowData)
            {
                // The drop point and the item rectangle must be in the same coordinate space,
                // which is why the rectangle is made relative to the content window.
                DragDropWindowData dragDropData = command.Data as DragDropWindowData;
                int x = dragDropData.WindowDropPointX;
                int y = dragDropData.WindowDropPointY;

                Rectangle elementRect = translatorLocatorElement.GetRectangle();
                Rectangle elementRelativeRect = translatorLocatorElement.OwnerBrowser.ContentWindow.MakeRelative(elementRect);

                // Example: an item at X 100, width 80 has its centre at 140, so a drop at X 150
                // gives offsetX 10.
                int offsetX = x - (elementRelativeRect.X + elementRelativeRect.Width / 2);
                int offsetY = y - (elementRelativeRect.Y + elementRelativeRect.Height / 2);

                // Records the dragged element's text, not the text of the item found by the
                // locator.
                recordedDescriptor = new DragAndDropAction(translatorLocatorElement, element.InnerText, offsetX, offsetY);
                return true;
            }

            // We didn't handle this action description.
            return false;
        }

        /// <summary>
        /// Verifications
        /// </summary>
        /// <returns></returns>
        public System.Type[] GetVerifications()
        {
            // Offered on items: the index check and the state check.
            return new System.Type[]
            {
                // RadListBox item presence verification 
                typeof(ListBoxItemIndexVerificationDescriptor),
                
                // RadListBox item state verification( checked / unchecked / selected / unselected )
                typeof(ListBoxItemStateVerificationDescriptor)
            };
        }

        /// <summary>
        /// Returns all of the acion types supported by this translator.
        /// </summary>
        public override System.Type[] ControlActionTypes
        {
            get
            {
                // DragAndDropToElement is left out of this list even though DragAndDropVariants
                // creates it.
                return new System.Type[]
                {
                    typeof(DragAndDropAction),
                    typeof(RadListBoxItemActionDescriptor)
                };
            }
        }
    }
}
