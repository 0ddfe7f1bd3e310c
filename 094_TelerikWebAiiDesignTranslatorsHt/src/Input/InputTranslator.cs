/*
 * Maps RadInput controls, found by a div or span whose class matches RadInput, and turns recorded
 * browser commands on them into action steps. SetText becomes a TypeInputTextAction, with the
 * cursor reset for masked text boxes. A Click becomes a button-click action or a spin action,
 * chosen by the clicked element's id or CSS class. When the control does not use single-input
 * rendering, the class of the enclosing table cell must also match. Any other command or click
 * returns false.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html.Design;
using ArtOfTest.WebAii.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    public class InputTranslator : RadControlLocator,
        IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        /// <inheritdoc/>
        public override IFindExpression[] Locators
        {
            get
            {
                // Built on first access and then reused; the span expression covers RadInput
                // markup rendered as a span instead of a div.
                if (findExpressions == null)
                {
                    HtmlFindExpression searchBoxDiv = new HtmlFindExpression(
                        "class=~RadInput", "tagname=div");
                    HtmlFindExpression searchHiddenInpysSpan = new HtmlFindExpression(
                        "class=~RadInput", "tagname=span");
                    findExpressions = new HtmlFindExpression[] { searchBoxDiv, searchHiddenInpysSpan };
                }
                return findExpressions;
            }
        }

        /// <inheritdoc/>
        public override Type ControlType
        {
            get
            {
                return typeof(RadInput);
            }
        }

        /// <inheritdoc/>
        public override Type[] ControlActionTypes
        {
            get
            {
                // These are the three descriptor types that TranslateCommand can produce.
                return new Type[]{typeof(TypeInputTextAction), typeof(TextBoxButtonClickAction),
                    typeof(NumericSpinAction)};
            }
        }

        /// <inheritdoc/>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // recordedElement is the element actually hit, which may be an inner anchor or span.
            // New descriptors are built on translatorLocatorElement, the wrapper matched by
            // Locators.
            Element recordedElement = (Element)command.Element;
            HtmlControl radInputControl = (HtmlControl) CommonHelper.GetControl(recordedElement);

            if (command.BrowserCommandType == BrowserCommandType.SetText)
            {
                // For a masked text box the four-argument constructor sets ResetCursorOnFocus, so
                // playback starts typing at the beginning of the mask.
                bool isMaskedTextBox =
                    radInputControl.Parent<RadInput>().InputType ==
                    RadInputControlType.MaskedTextBox;

                recordedDescriptor = new TypeInputTextAction(translatorLocatorElement,
                    ((TextTypingInfo)command.Data).TypedText, false, isMaskedTextBox);
                return true;
            }
            
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                RadInput inputControl = radInputControl.Parent<RadInput>();
                string parentCellClass = string.Empty;
                
                // With single-input rendering parentCellClass stays empty, and the helpers then
                // skip the cell-class check. Otherwise the class of the table cell that holds the
                // clicked element must be exactly "riBtn" or "riSpin".
                if (!inputControl.SingleInputRendering)
                {
                    parentCellClass = ((HtmlControl)radInputControl
                        .Parent<HtmlTableCell>()).CssClass;
                }
                string inputId = inputControl.ClientId;

                // The button test runs before the spin test; a click that matches neither falls
                // through to return false.
                if (IsTextBoxButtonClick(recordedElement, parentCellClass, inputId))
                {
                    recordedDescriptor = new TextBoxButtonClickAction(translatorLocatorElement);
                    return true;
                }

                if (IsNumericSpinButtonClick(recordedElement, parentCellClass))
                {
                    recordedDescriptor = new NumericSpinAction(translatorLocatorElement,
                        recordedElement);
                    return true;
                }
            }

            return false;
        }

        /// <inheritdoc/>
        public Type[] GetVerifications()
        {
            return new Type[]{typeof(InputValueVerificationDescriptor),
                typeof(InputTextVerificationDescriptor),
                typeof(InputStateVerificationDescriptor),
                typeof(EmptyMessageVerificationDescriptor),
                typeof(CaretPositionVerificationDescriptor),
                typeof(AutoPostBackVerificationDescriptor),
                typeof(PasswordVerificationDescriptor),
                typeof(MultilineVerificationDescriptor),
                typeof(TextBoxLabelVerificationDescriptor),
                typeof(TextBoxButtonVerificationDescriptor),
                typeof(NumericNegativeValueVerificationDescriptor),
                typeof(DateInputSelectedDateVerificationDescriptor)};
        }

        /// <summary>
        /// A click counts when it hits the button anchor itself or a span directly inside it. For
        /// example, with inputId "RadTextBox1" the anchor id must be "RadTextBox1_GoButton".
        /// </summary>
        private static bool IsTextBoxButtonClick(Element element, string parentCellClass, string inputId)
        {
            if (parentCellClass != string.Empty)
            {
                return "riBtn".Equals(parentCellClass) &&
                    (IsButtonAnchor(element, inputId)
                    || (element.ElementType == ElementType.Span &&
                        IsButtonAnchor(element.Parent, inputId)));
            }
            else
            {
                return IsButtonAnchor(element, inputId)
                    || (element.ElementType == ElementType.Span &&
                        IsButtonAnchor(element.Parent, inputId));
            }
        }

        /// <summary>
        /// The id comparison is exact and case-sensitive.
        /// </summary>
        private static bool IsButtonAnchor(Element element, string inputId)
        {
            return element.ElementType == ElementType.Anchor &&
                        element.IdAttributeValue.Equals(inputId + "_GoButton");
        }

        /// <summary>
        /// Follows the same rules as IsTextBoxButtonClick, but the cell class must be "riSpin" and
        /// the anchor is recognized by its CSS class.
        /// </summary>
        private static bool IsNumericSpinButtonClick(Element element, string parentCellClass)
        {
            if (parentCellClass != string.Empty)
            {
                return "riSpin".Equals(parentCellClass) &&
                    (IsSpinButtonAnchor(element)
                    || (element.ElementType == ElementType.Span &&
                        IsSpinButtonAnchor(element.Parent)));
            }
            else
            {
                return IsSpinButtonAnchor(element)
                                || (element.ElementType == ElementType.Span && IsSpinButtonAnchor(element.Parent));
            }
        }

        private static bool IsSpinButtonAnchor(Element element)
        {
            // The whole class attribute must equal "riUp" or "riDown", so an anchor carrying any
            // extra class is not treated as a spin button.
            var cssClass = element.CssClassAttributeValue;
            return element.ElementType == ElementType.Anchor &&
                   (cssClass.Equals("riUp") || cssClass.Equals("riDown"));
        }
    }
}
