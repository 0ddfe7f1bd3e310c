/*
 * Translates recorded clicks on a slider into replayable steps and lists the verifications
 * available for sliders. Locators finds sliders by the "radslider" tag, while ControlType and Name
 * identify the control. TranslateCommand accepts only left clicks that land inside one of the
 * slider's own repeat buttons. It maps the button's name to an increase or decrease action and an
 * orientation, and returns a SliderIncreaseDecreaseAction with one click. Every other command
 * yields false with a null descriptor.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Windows.Forms;
using Telerik.WebAii.Controls.Xaml;
using Orientation = ArtOfTest.WebAii.Silverlight.UI.Orientation;

namespace Telerik.WebAii.Design.Translators.Xaml.Slider
{
    public class SliderTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// Built on the first read of Locators and cached after that.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion

        #region Properties

        public override IFindExpression[] Locators
        {
            get
            {
                // Created lazily, so later reads return the same array instance.
                if (findExpressions == null)
                    findExpressions = new XamlFindExpression[] { new XamlFindExpression("XamlTagBase=radslider") };

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(IRadSlider);
            }
        }

        public override string Name
        {
            get { return "RadSlider"; }
        }

        #endregion

        #region IVerificationProvider Implementation

        /// <summary>
        /// Returns the verifications used when the XamlVerificationProvider is used with this translator.
        /// </summary>
        public Type[] GetVerifications()
        {
            // Names all three slider verification types; each one supplies its own quick tasks.
            return new Type[] {typeof(SliderValuesVerification), typeof(SliderOrientationVerification), typeof(SelectionRangeEnabledVerification) };
        }

        #endregion

        #region Methods

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Assigned first because the out parameter must be set on every path, including each
            // false return.
            recordedDescriptor = null;
            //Click command
            if (command.Type == XamlCapturedCommand.CommandKind.Click && ((MouseButtons)command.Button) == MouseButtons.Left)
            {
                FrameworkElement commandElement = ((FrameworkElement)((ArtOfTest.Common.Design.Translation.CapturedCommand)command).Element);
                // Walks up from the clicked element, which may be a part inside the button, to the
                // nearest repeat button.
                IRepeatButton repeatButtonParent = commandElement.Parent<IRepeatButton>();
                if (repeatButtonParent != null)
                {
                    // Finds the repeat button's nearest ancestor with the slider's tag and
                    // requires that it is this slider, so a button of a slider nested inside
                    // another is not credited to the outer one.
                    if (repeatButtonParent.CastAs<FrameworkElement>().Parent((translatorLocatorElement).XamlTag).Equals(translatorLocatorElement))
                    {
                        //Default values is Horizontal.
                        Orientation parentOrientation = Orientation.Horizontal;
                        IncreaseDecreaseActionType actionType = IncreaseDecreaseActionType.Increase;
                        // Example: "VerticalDecreaseHandle" gives Decrease with Vertical, while
                        // "IncreaseButton" keeps the Increase and Horizontal defaults; the
                        // resulting action targets the slider element, not the button.
                        switch (repeatButtonParent.Name)
                        {
                            case "IncreaseButton":
                                break;
                            case "DecreaseButton":
                                actionType = IncreaseDecreaseActionType.Decrease;
                                break;
                            case "VerticalIncreaseHandle":
                                parentOrientation = Orientation.Vertical;
                                break;
                            case "VerticalDecreaseHandle":
                                actionType = IncreaseDecreaseActionType.Decrease;
                                parentOrientation = Orientation.Vertical;
                                break;
                            default:
                                // A repeat button with any other name leaves the click
                                // untranslated and the descriptor null.
                                return false;
                        }
                        //By default increase/decrease action must be recorded by one click. 
                        recordedDescriptor = new SliderIncreaseDecreaseAction(translatorLocatorElement, actionType, parentOrientation, 1);
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

    }
}
