namespace Telerik.Web.UI.Translators.RadSlider
{
    using System;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

    /// <summary>
    /// Represents a RadSlider translator for UI tests.
    /// </summary>
    public class SliderTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private FindParam[] findParams;

        /// <summary>
        /// Gets the locators for the slider control.
        /// </summary>        
        public override FindParam[] Locators
        {
            get
            {
                if (this.findParams == null)
                {
                    this.CreateLocatorParams();
                }

                return this.findParams;
            }
        }

        /// <summary>
        /// Translates the captured command into an action descriptor.
        /// </summary>
        /// <param name="translatorLocatorElement">Locator element.</param>
        /// <param name="command">The captured command.</param>
        /// <param name="recordedDescriptor">The action descriptor.</param>
        /// <returns>True if command can be translated and false otherwise.</returns>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            var sliderControl = translatorLocatorElement.As<RadSliderHtmlControl>();
            recordedDescriptor = null;

            // Captures the value or range as it was before the recorded action. A range slider
            // stores start and end, and a plain slider stores its single value.
            var selection = sliderControl.IsSelectionRangeEnabled ? new int[] { sliderControl.SelectionStart, sliderControl.SelectionEnd } : new int[] { sliderControl.CurrentValue };

            var el = command.Element;
            var elType = el.ElementType;
            var elClass = el.GetAttributeValueOrEmpty("class");
            // Arrow clicks may land on an inner S element, so the parent's class is checked too.
            var parentClass = el.Parent.GetAttributeValueOrEmpty("class");
            var cmdType = command.CommandType;

            // Only left clicks on the arrows, the track or the selected region are recorded as
            // clicks. Any other left click goes on to the drag check.
            if (cmdType.BrowserCommandType == BrowserCommandType.Click)
            {
                // for decrease arrow
                if (elType == ElementType.Span && elClass.Contains("handle decrease")
                    || elType == ElementType.S && parentClass.Contains("handle decrease"))
                {
                    recordedDescriptor = new ChangeValueAction(translatorLocatorElement, ChangeValueType.Decrease, selection);
                    return true;
                }
                // for increase arrow
                else if (elType == ElementType.Span && elClass.Contains("handle increase")
                    || elType == ElementType.S && parentClass.Contains("handle increase"))
                {
                    recordedDescriptor = new ChangeValueAction(translatorLocatorElement, ChangeValueType.Increase, selection);
                    return true;
                }
                else if (elType == ElementType.Div)
                {
                    // for a click on the track or on the selected region
                    if (elClass.Contains("track") || elClass.Contains("selectedregion"))
                    {
                        recordedDescriptor = new ChangeValueAction(translatorLocatorElement, ChangeValueType.TrackClick, selection);
                        return true;
                    }
                }
            }

            // Any drag inside the slider is recorded as drag and drop, whatever element it started
            // on.
            if (command.CommandType.DesktopCommandType == DesktopCommandType.Drag)
            {
                // this should be drag and drop
                recordedDescriptor = new ChangeValueAction(translatorLocatorElement, ChangeValueType.DragDrop, selection);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Provides the verification descriptors supported for the slider.
        /// </summary>
        /// <returns>Array of verification descriptor types.</returns>
        public Type[] GetVerifications()
        {
            return new Type[] {
                typeof(SliderSelectionStartVerificationDescriptor),
                typeof(SliderSelectionEndVerificationDescriptor),
                typeof(SliderValueVerificationDescriptor),
                typeof(SliderOrientationVerificationDescriptor),
            };
        }

        /// <summary>
        /// Creates the locator params.
        /// </summary>        
        private void CreateLocatorParams()
        {
            // Reuses the control's own locator, so the translator and the control match the same
            // elements.
            var sliderControl = new RadSliderHtmlControl();
            this.findParams = new FindParam[] { sliderControl.Locator };
        }
    }
}
