/*
 * Turns browser commands recorded on a RadTreeView node into action descriptors and lists the
 * verifications offered for nodes. Locators finds the node li elements. TranslateCommand receives
 * the located node element and the captured command. It gives up when the node is in edit mode or
 * has no rtIn text element, then branches on the command type and builds
 * RadTreeViewActionDescriptor steps against the owning tree for clicks, double clicks, checkbox
 * changes and context menus. Drag-drop commands go to DragAndDropVariants and ordinary clicks to
 * ClickActionVariants. A true result always comes with recordedDescriptor set.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.Design.Translation;
using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Represents a translator for the RadTreeView RadTreeNode HTML control
    /// </summary>
    public class TreeNodeTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Fields
        /// <summary>
        /// A cached array of HTML Find Expressions.
        /// </summary>
        private IFindExpression[] findExpressions;
        #endregion

        #region Properties
        /// <summary>
        /// Returns the cached array of HTML Find Epxressions of the <see cref="TreeNodeTranslator"/>.
        /// </summary>
        public override IFindExpression[] Locators
        {
            // Builds the find expression on first read and returns the same cached array
            // afterwards.
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches li elements whose class attribute contains rtLI; "=~" is a partial
                    // match, so nodes that carry other classes as well still match.
                    ArtOfTest.WebAii.Core.HtmlFindExpression fe1 =
                        new ArtOfTest.WebAii.Core.HtmlFindExpression(@"class=~rtLI", "tagname=li" );

                    this.findExpressions = new HtmlFindExpression[] { fe1 };
                }
                return this.findExpressions;
            }
        }

        /// <summary>
        /// Returns the types of parent (entry points) <see cref="TreeNodeTranslator"/>.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // Names TreeViewTranslator as the parent locator for nodes.
                return new Type[] { typeof(TreeViewTranslator) };
            }
        }

        /// <summary>
        /// Returns the type of the concrete Design RadControl derived from <see cref="RadControl"/> 
        /// found. E.g. Telerik.Web.Design.RadPanel from Telerik.Widgets.RadPanel
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(RadTreeNode); }
        }
        
        #endregion

        #region Methods
        /// <summary>
        /// Responsible for analizing the recorded DOM/coordinates and decide what type is the current action going to be: sneaertoclick,htmltable...
        /// </summary>
        /// <returns>True if action was recorded, False otherwise</returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned on every path; it stays null unless a branch
            // records a step.
            recordedDescriptor = null;
            // Element2 is read only by the drag-drop branch, where a non-null value makes the step
            // a drop onto an element instead of a drop at an offset.
            Element element = command.Element;
            Element element2 = command.Element2;
            ElementType elementTag = element.ElementType;
            string cssClass = element.CssClassAttributeValue;

            RadTreeNode testNode = translatorLocatorElement.As<RadTreeNode>();
            // Recorded click, check and menu steps target the owning RadTreeView element, not the
            // located node element.
            Element treeElement = testNode.Parent<RadTreeView>().BaseElement;

            // check if node is in edit mode
            if (testNode.IsInEditMode == true) 
            {
                // Commands on a node in edit mode are never translated, whatever their type.
                return false;  
            }

            // get node text
            HtmlContainerControl allInnerSpan = element.Parent.As<HtmlDiv>().Find.ByAttributes<HtmlContainerControl>(@"class=rtIn");
            // The node text comes from the element with class rtIn found under the clicked
            // element's parent div; if there is none, the command is not translated.
            if (allInnerSpan == null)
            {
                return false;
            }
            string nodeText = allInnerSpan.InnerText;            

            // Check element css class
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // A click counts only on a span, img or anchor; a click that lands on the node's
                // li or div returns false.
                if ((elementTag == ElementType.Span || elementTag == ElementType.Image || elementTag == ElementType.Anchor) == false)
                {
                    // click actions occurs only when you click on the icon, rtin or img.
                    return false;
                }

                // check checkbox
                if (elementTag == ElementType.Span && element.CssClassAttributeValue.Contains("hecked"))
                {
                    // A span whose class contains "hecked" is taken as the checkbox, and the step
                    // records the state the click produces: rtChecked records Uncheck and
                    // rtUnchecked records Check. Any other class containing "hecked", such as a
                    // list of several classes, falls to default and records nothing.
                    TreeNodeActionType checkBoxActionType = TreeNodeActionType.Check;

                    switch (cssClass)
                    {
                        case "rtChecked":
                            checkBoxActionType = TreeNodeActionType.Uncheck;
                            break;
                        case "rtUnchecked":
                            checkBoxActionType = TreeNodeActionType.Check;
                            break;
                        default:
                            return false;
                    };

                    recordedDescriptor = new RadTreeViewActionDescriptor(
                        treeElement,
                        checkBoxActionType, nodeText);
                    return true;
                }
                else
                {
                    // Any other clicked span, image or anchor goes to ClickActionVariants, which
                    // always records a step.
                    return ClickActionVariants(translatorLocatorElement, ref recordedDescriptor, element, cssClass);
                }
            }
            else if (command.BrowserCommandType == BrowserCommandType.DoubleClick)
            {
                // A double click is recorded whichever element of the node was hit.
                recordedDescriptor = new RadTreeViewActionDescriptor(            
                        treeElement,
                        TreeNodeActionType.DoubleClick, nodeText);
                return true;
            }
            else if (command.BrowserCommandType == BrowserCommandType.Check)
            {
                // Check commands are recorded only for an input whose class is exactly rtChk;
                // anything else falls through to the final false.
                if (elementTag == ElementType.Input && element.CssClassAttributeValue.Equals("rtChk"))
                {
                    // command.Data holds the new checked state. Boolean.Parse accepts only "True"
                    // or "False" in any letter case and throws otherwise; "true" records Check.
                    bool isChecked = Boolean.Parse(command.Data.ToString());
                    TreeNodeActionType checkActionType = isChecked ? TreeNodeActionType.Check : TreeNodeActionType.Uncheck;

                    recordedDescriptor = new RadTreeViewActionDescriptor(          
                        treeElement,
                        checkActionType, nodeText);
                    return true;
                }
            }
            else if (command.BrowserCommandType == BrowserCommandType.RightClick)
            {
                // A right-click records ShowContextMenu only if the node has a context menu that
                // is not already shown. The text here is the clicked span's TextContent, not the
                // rtIn text read above.
                if ( elementTag == ElementType.Span && testNode.HasContextMenu && testNode.ContextMenuShown == false)
                {
                    recordedDescriptor = new RadTreeViewActionDescriptor(          
                        treeElement,
                        TreeNodeActionType.ShowContextMenu, element.TextContent);
                    return true;
                }
            }
            else if (command.DesktopCommandType == DesktopCommandType.DragDrop)
            {
                // If drag start from span or img element
                if ((elementTag == ElementType.Span && cssClass.StartsWith("rtIn", StringComparison.Ordinal))
                    || (elementTag == ElementType.Image && cssClass.StartsWith("rtImg", StringComparison.Ordinal)))
                {
                    // Drag-drop is tested last and is read from DesktopCommandType instead of
                    // BrowserCommandType. It is translated only when the drag starts on a span
                    // whose class begins with rtIn or an image whose class begins with rtImg,
                    // using an ordinal comparison.
                    return DragAndDropVariants(translatorLocatorElement, command, ref recordedDescriptor, element, element2);
                }
            }
                       
            // Reached for any unmatched command type, or a matched type whose element test failed.
            return false;
        }

        /// <summary>
        /// Returns the types of <see cref="RadControlAction"/>.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get 
            {
                return new Type[] { typeof(RadTreeViewActionDescriptor),
                                    typeof(DragAndDropAction) };
            }
        }
        
        #region IVerificationProvider Members
        /// <summary>
        /// Returns a list of all <see cref="VerificationDescriptor"/>s for this element
        /// </summary>
        /// <returns></returns>
        public Type[] GetVerifications()
        {
            // The six verification types offered for a located node.
            return new Type[] 
            {
                typeof(RadTreeNodeStateVerificationDescriptor),
                typeof(TreeNodeChildNodeCountVerificationDescriptor),
                typeof(NodeContextMenuShownVerificationDescriptor),
                typeof(TreeNodeNavigateUrlVerificationDescriptor),
                typeof(TreeNodeIndexVerificationDescriptor),
                typeof(NodeHierarchicalIndexVerificationDescriptor)
            };
        }
        #endregion

        #endregion

        #region Helpers

        /// <summary>
        /// Records a drag of the located node. The drop is onto an element when one was captured at
        /// the drop point; otherwise it is a drop at a pixel offset from the node's centre. It
        /// always sets recordedDescriptor and returns true.
        /// </summary>
        private static bool DragAndDropVariants(Element translatorLocatorElement, CapturedCommand command, 
                                                ref ActionDescriptor recordedDescriptor, Element element, Element element2)
        {

            // Dragged onto a node: no offset needed
            if (element2 != null)
            {
                // The destination passed is the grandparent of element2, and element2's inner text
                // becomes the destination text shown in the step.
                recordedDescriptor = new Telerik.WebAii.Design.Translators.Html.TreeView.DragAndDropToElement(
                                            translatorLocatorElement,
                                            element2.Parent.Parent,
                                            element2.InnerText);
                return true;
            }

            // Calculate the offset of the mouse drop point vs. the source node's location
            // Do Coordinated dragndrop
            DragDropWindowData data = command.Data as DragDropWindowData;
            // The drop point is in content-window coordinates, so the source rectangle is made
            // relative to that same window before subtracting.
            int dropPointX = data.WindowDropPointX;
            int dropPointY = data.WindowDropPointY;

            System.Drawing.Rectangle sourceRectangle = translatorLocatorElement.GetRectangle();
            System.Drawing.Rectangle relSourceRectangle = translatorLocatorElement.OwnerBrowser.ContentWindow.MakeRelative(sourceRectangle);
            
            // Drag from the center of the source node.
            int x = dropPointX - (relSourceRectangle.X + relSourceRectangle.Width / 2);
            // The offset is the drop point minus the source centre, with integer halving. For a
            // drop at (300, 200) and a relative rectangle at X=100, Y=150, 80 wide and 21 high,
            // the centre is (140, 160) and the offset is (160, 40). Negative values mean the drop
            // was left of or above the centre.
            int y = dropPointY - (relSourceRectangle.Y + relSourceRectangle.Height / 2);

            // The offsets are what DragAndDropWithOffset replays; the dragged element's InnerText
            // is kept for display only.
            recordedDescriptor = new Telerik.WebAii.Design.Translators.Html.TreeView.DragAndDropAction(
                                        translatorLocatorElement, 
                                        element.InnerText,
                                        x, 
                                        y);
            return true;
        }

        /// <summary>
        /// Chooses the action for an ordinary click on the node and always records it against the
        /// owning tree.
        /// </summary>
        private static bool ClickActionVariants(Element translatorLocatorElement, ref ActionDescriptor recordedDescriptor, Element element, string cssClass)
        {
            // Expand is the default, so a click whose element class matches none of the tests
            // below still records Expand.
            TreeNodeActionType actionType = TreeNodeActionType.Expand;

            RadTreeNode testNode = translatorLocatorElement.As<RadTreeNode>();
            Element treeElement = testNode.Parent<RadTreeView>().BaseElement;

            // The tests run in order and the first match wins, so a navigable node clicked on its
            // anchor records Navigate even if the anchor's class also contains rtIn.
            if (testNode.ShouldNavigate == true && element.ElementType == ElementType.Anchor)
            {
                actionType = TreeNodeActionType.Navigate;
            }
            else if (cssClass.Contains("rtPlus"))
            {
                actionType = TreeNodeActionType.Expand;
            }
            else if (cssClass.Contains("rtMinus"))
            {
                actionType = TreeNodeActionType.Collapse;
            }
            else if (cssClass.Contains("rtIn") || cssClass.Contains("rtImg"))
            {
                // Clicking the text or image of a node that is already selected records Click;
                // otherwise it records Select.
                actionType = testNode.Selected ? TreeNodeActionType.Click : TreeNodeActionType.Select;
            }

            // Uses the node's Text property here, not the rtIn text that TranslateCommand read.
            string nodeText = testNode.Text;

            if (testNode.ShouldNavigate == false)
            {
                recordedDescriptor =  new RadTreeViewActionDescriptor(treeElement, actionType, nodeText);
            }
            else
            {
                // For a navigable node, the navigate URL is passed with every action type, not
                // only with Navigate.
                recordedDescriptor = new RadTreeViewActionDescriptor(treeElement, actionType, nodeText, testNode.NavigateUrl);
            }

            return true;
        }

        #endregion
    }
}
