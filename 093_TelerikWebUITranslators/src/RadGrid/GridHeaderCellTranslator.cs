/*
 * Finds RadGrid header cells under a grid and turns clicks, checkbox checks and left drags
 * recorded inside them into grid actions. The find parameters are built on first use and cached in
 * findParams. TranslateCommand looks mostly at the element that produced the command, not at the
 * located header cell. A click on a link, span or button yields a column sort action keyed by the
 * column name. A checked box whose id contains SelectCheckBox yields a selecting-items action. A
 * drag on the header yields a drag-to-group action. GetVerifications lists the column checks
 * offered for a header cell.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
    using System;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Core;
    using Telerik.Web.UI.Translators.Common;

    /// <summary>
    /// Translates Grid header cell element.
    /// </summary>
    public class GridHeaderCellTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Collection of find parameters for Grid column cells.
        /// </summary>
        private FindParam[] findParams;

        #region IControlLocator Members

        /// <summary>
        /// Gets an array of parent locator types.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(GridTranslator) };
            }
        }

        /// <summary>
        /// Gets the control locator find parameters.
        /// </summary>
        public override FindParam[] Locators
        {
            get
            {
                // The locator array is created once, on the first read, and the same array is
                // returned on later reads.
                if (this.findParams == null)
                {
                    // Matches th elements whose class attribute contains GridHeader_.
                    FindParam allCellsParam = new FindParam(new string[] { "class=~GridHeader_" });
                    allCellsParam.TagName = "th";

                    this.findParams = new FindParam[] { allCellsParam };
                }

                return this.findParams;
            }
        }
        #endregion

        #region IActionTranslator Members

        /// <summary>
        /// Translates browser/desktop commands into Controls Automation descriptors.
        /// </summary>
        /// <param name="translatorLocatorElement">Element represents an instance accoring to a Translator locator.</param>
        /// <param name="command">Command to evaluate.</param>
        /// <param name="recordedDescriptor">Automation descriptor that corresponds to the given command.</param>
        /// <returns><b>true</b> if the command was converted successfully and <b>false</b> otherwise.</returns>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be set on every path. It stays null whenever the method
            // returns false.
            recordedDescriptor = null;

            // Resolve the command prodrucer element and command type.
            Element cmdProducerElement = command.Element;
            // The producer may be a child of the header cell, such as a sort link or sort button.
            // translatorLocatorElement is always the th cell itself.
            ElementType cmdProducerElementType = cmdProducerElement.ElementType;
            string cmdProducerId = cmdProducerElement.IdAttributeValue;
            // The class value is read once here and reused by the rgSort test and the drag test
            // below.
            string cmdProducerClass = cmdProducerElement.GetAttributeValueOrEmpty("class");
            CommandType cmdType = command.CommandType;

            // Check for command type.
            if (cmdType.BrowserCommandType == BrowserCommandType.Click)
            {
                // Store the column name.
                string columnName = string.Empty;

                // Local function for simple controls.
                if (cmdProducerElementType == ElementType.Anchor || cmdProducerElementType == ElementType.Span)
                {
                    // For links and spans, the column name is the whole cell's inner text with
                    // &nbsp; removed. For example, "Name&nbsp;" becomes "Name".
                    columnName = translatorLocatorElement.InnerText.Replace("&nbsp;", string.Empty);
                }
                    // Local function for input controls.
                else if (cmdProducerElementType == ElementType.Input)
                {
                    if (cmdProducerElement.InputElementType == InputElementType.Button ||
                        cmdProducerElement.InputElementType == InputElementType.Submit)
                    {
                        // A sort button whose class starts with rgSort is swapped for the first
                        // child of its parent. The column name is then read from that child, or
                        // taken from the cell text if the child is not an input.
                        if (cmdProducerClass.StartsWith("rgSort", StringComparison.Ordinal))
                        {
                            cmdProducerElement = cmdProducerElement.Parent.ChildNodes[0];
                        }

                        // Test this cell is sortable column [input button/submit type].
                        if (cmdProducerElement.ElementType == ElementType.Input)
                        {
                            // Only button and submit inputs give a column name. Any other input
                            // type leaves columnName empty, so no sort action is recorded.
                            switch (cmdProducerElement.InputElementType)
                            {
                                case InputElementType.Button:
                                    columnName = ((HtmlInputControl)cmdProducerElement.As<HtmlInputButton>()).Value;
                                    break;
                                case InputElementType.Submit:
                                    columnName = ((HtmlInputControl)cmdProducerElement.As<HtmlInputSubmit>()).Value;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            columnName = translatorLocatorElement.InnerText.Replace("&nbsp;", string.Empty);
                        }
                    }
                }

                // An empty name, for example from a click on any other element type, falls through
                // to return false.
                if (!string.IsNullOrEmpty(columnName))
                {
                    recordedDescriptor = new ColumnSortAction(translatorLocatorElement, columnName);
                    return true;
                }
            }
            else if (cmdType.BrowserCommandType == BrowserCommandType.Check)
            {
                // The checkbox's Checked state is passed to the action, so both checking and
                // unchecking are recorded.
                HtmlInputCheckBox command_element = cmdProducerElement.As<HtmlInputCheckBox>();
                Element parent = cmdProducerElement.Parent;

                // The id test is case-sensitive. A checked box whose id lacks SelectCheckBox
                // records nothing.
                if (cmdProducerId.Contains("SelectCheckBox"))
                {
                    recordedDescriptor = new SelectingItemsAction(translatorLocatorElement, command_element.Checked);
                    return true;
                }
            }
            else if (command.CommandType.DesktopCommandType == DesktopCommandType.LeftDrag)
            {
                // The drag counts if the producer is a header cell whose class starts with
                // GridHeader_. It also counts if the producer's direct parent is such a header
                // cell.
                if ((cmdProducerElementType == ElementType.TableHeader && cmdProducerClass.StartsWith("GridHeader_", StringComparison.Ordinal)) ||
                    (cmdProducerElement.Parent.ElementType == ElementType.TableHeader && cmdProducerElement.Parent.GetAttributeValueOrEmpty("class").StartsWith("GridHeader_", StringComparison.Ordinal)))
                {
                    // The group action takes the producer's inner text. When a child element is
                    // dragged, this is the child's text rather than the whole cell's.
                    recordedDescriptor = new DragToGroupAction(translatorLocatorElement, cmdProducerElement.InnerText);
                    return true;
                }
            }

            // Every other command type, and every case above whose test fails, records no
            // descriptor.
            return false;
        }

        #endregion

        #region IVerificationProvider Members

        /// <summary>
        /// Gets all verifications that can be performed using this provider.
        /// </summary>
        /// <returns></returns>
        public Type[] GetVerifications()
        {
            // These four column verification types are offered for a header cell.
            return new Type[]
            {
                typeof(ColumnUniqueNameVerificationDescriptor),
                typeof(ColumnIndexVerificationDescriptor),
                typeof(ColumnSortOrderVerificationDescriptor),
                typeof(ColumnStateVerificationDescriptor)
            };
        }

        #endregion
    }
}
