/*
 * Finds RadSlider wrapper divs and turns captured browser clicks and drags on the slider's parts
 * into recorded actions. TranslateCommand uses IsSliderValueChangeAction to classify the gesture
 * by element type and CSS class. It then reads the slider's current value, or its selection range,
 * to build a ChangeValueAction or a ChangeSelectedRegionAction. GetVerifications and
 * ControlActionTypes list the descriptor types this translator offers.
 */
using System;

using ArtOfTest.Common;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;

namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public class SliderTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;
        public override IFindExpression[] Locators
        {
            get
            {
                // The locator array is built on first access and then cached in findExpressions.
                if (findExpressions == null)
                {
                    // Translates "RadSlider" elements. 
                    HtmlFindExpression getSlider =
                        new HtmlFindExpression("id=~RadSliderWrapper_", "tagname=div");

                    // A single expression: a div whose id matches "RadSliderWrapper_" through the
                    // =~ operator.
                    findExpressions = new HtmlFindExpression[]{ getSlider};
                }

                return findExpressions;
            }
        }

        public override Type ControlType { get { return typeof(RadSlider); } }

        public override bool TranslateCommand(
            Element translatorLocatorElement,
            HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            // This starting value is overwritten, because IsSliderValueChangeAction always assigns
            // its out argument.
            ChangeValueType actionType= ChangeValueType.TrackClick;
            if (IsSliderValueChangeAction(command,out actionType))
            {
                RadSlider slider = translatorLocatorElement.As<RadSlider>();

                // A slider in range mode records both ends of the selection; otherwise only the
                // single current value is recorded. Either way the values are read from the slider
                // as it stands when the command is translated.
                if (slider.IsSelectionRangeEnabled)
                {
                    recordedDescriptor = new ChangeSelectedRegionAction(translatorLocatorElement,
                        actionType, slider.SelectionStart, slider.SelectionEnd);
                }
                else
                {
                    recordedDescriptor = new ChangeValueAction(translatorLocatorElement,
                        actionType, slider.CurrentValue);
                }
                // true means a descriptor was produced; unrecognized commands return false with
                // recordedDescriptor left null.
                return true;
            }
            return false;
        }

        public Type[] GetVerifications()
        {
            // These six verification types are offered for a located slider, including the
            // change-step and boundary descriptors.
            return new Type[] 
            {
                typeof(SliderValueVerificationDescriptor),
                typeof(SliderSelectionValuesVerificationDescriptor),
                typeof(ChangeValuesVerificationDescriptor),
                typeof(BoundaryValuesVerificationDescriptor),
                typeof(SliderOrientationVerificationDescriptor),
                typeof(SliderDirectionVerificationDescriptor)
            };
        }

        #region Override methods

        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[]
                {
                    typeof(ChangeSelectedRegionAction),
                    typeof(ChangeValueAction)
                };
            }
        }

        #endregion

        /// <summary>
        /// Classifies a captured command as a slider gesture. Clicks map to Decrease, Increase or
        /// TrackClick, and a drag-drop on the drag handle maps to DragDrop. It returns false for
        /// anything else, with actionType left as TrackClick.
        /// </summary>
        private static bool IsSliderValueChangeAction(HtmlCapturedCommand command,out ChangeValueType actionType)
        {
            Element element = (Element)command.Element;
            ElementType type = element.ElementType;
            String elementClass = element.CssClassAttributeValue;
            // The parent's class is read because a click can land on a span inside the handle or
            // tick, and the parent carries the class.
            String parentClass = element.Parent.CssClassAttributeValue;
            actionType = ChangeValueType.TrackClick;
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // && binds tighter than ||, so each alternative pairs one element type with one
                // class test. A div must carry exactly "rslHandle rslDecrease", while a span
                // qualifies through its parent's class. For example, a span inside a div with that
                // class gives Decrease.
                if (type == ElementType.Div && "rslHandle rslDecrease".Equals(elementClass)
                    ||
                   type == ElementType.Span && "rslHandle rslDecrease".Equals(parentClass))
                {
                    actionType = ChangeValueType.Decrease;
                    return true;
                }
                else if (type == ElementType.Div && "rslHandle rslIncrease".Equals(elementClass)
                    || type == ElementType.Span && "rslHandle rslIncrease".Equals(parentClass))
                {
                    actionType = ChangeValueType.Increase;
                    return true;
                }
                else if (          
                    type == ElementType.Image &&
                    ("rslTrack".Equals(elementClass) || "rslSelectedregion".Equals(elementClass))
                    || (type == ElementType.Anchor && ("rslItem".Equals(elementClass) || "rslSmallTick".Equals(elementClass) || "rslSmallTick".Contains(elementClass)))
                    || (type == ElementType.Span && (
                    "rslItem".Equals(parentClass) ||
                    "rslLargeTick".Equals(parentClass))
                    )
                   )
                {
                    actionType = ChangeValueType.TrackClick;
                    return true;
                }
            }
            else if (command.CommandType.DesktopCommandType == DesktopCommandType.DragDrop)
            {
                // Drag handles are matched with Contains, so extra classes on the element still
                // count, unlike the exact Equals tests used for clicks.
                if (
                    type == ElementType.Div && 
                    elementClass.Contains("rslDraghandle")
                    || 
                    type == ElementType.Span && 
                    parentClass.Contains("rslDraghandle")
                   )
                {
                    actionType = ChangeValueType.DragDrop;
                    return true;
                }
            }
            // Commands that are neither a matching click nor a handle drag-drop are not slider
            // value changes.
            return false;
        }
    }
}
