namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using System;
    using ArtOfTest.Common;
    using System.Collections.Generic;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Translation;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// RadRating translator that identifies a RadRating control and translates user actions and verification actions.
    /// </summary>
    public class RatingTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Cached on first access so the locator array is built only once per translator.
        /// </summary>
        IFindExpression[] findExpressions;

        /// <summary>
        /// The locators this should be used to identify RadRating controls.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches only div elements whose class contains "RadRating". Other tags
                    // carrying that class are not recognised.
                    HtmlFindExpression he1 = new HtmlFindExpression(
                        "class=~RadRating"
                        , "TagName=div");

                    this.findExpressions = new HtmlFindExpression[] { he1 };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// Actual Control type. (eg: RadDatePicker)
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(RadRating); }
        }

        /// <summary>
        /// Translate user actions into descriptors. The base translator class will deal with parsing elements in more complex scenarios. This method is focused on 
        /// only translating captured commands.
        /// </summary>
        /// <param name="translatorLocatorElement">The RadRating element being identified.</param>
        /// <param name="command">The captured command.</param>
        /// <param name="recordedDescriptor">Output recorded descriptor.</param>
        /// <returns>True if the translation was successfull, otherwise false.</returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // set to null by default
            recordedDescriptor = null;
            // Stays 0 when the clicked element is neither an icon nor a label, so such clicks
            // record item 1.
            int itemNumber = 0;

            // Get the element we need to work with... it usually matches the translatorLocatorElement, but could also be its child
            Element element = (Element)command.Element;

            // decide what to do with the command
            switch (command.BrowserCommandType)
            {
                // Only clicks are translated. Every other command type falls through and returns
                // false, so nothing is recorded.
                case BrowserCommandType.Click:
                    {
                        if (element.TagName == "i")
                        {
                            // An icon sits two levels below the item element, so its grandparent's
                            // sibling index gives the item position.
                            itemNumber = element.Parent.Parent.AbsoluteSiblingTagIndex;
                        }
                        else if (element.TagName == "label")
                        {
                            // A label sits directly inside the item element, so its parent's
                            // sibling index gives the item position.
                            itemNumber = element.Parent.AbsoluteSiblingTagIndex;
                        }

                        // This will handle the RadRating selection
                        recordedDescriptor = new RatingClickAction(translatorLocatorElement, itemNumber + 1);
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Returns a list of verification descriptors that identify the verification actions that are available for the specified control.
        /// </summary>        
        /// <returns>List of verification descriptors.</returns>
        public Type[] GetVerifications()
        {
            // Each listed descriptor type is offered as a verification for the control. Adding a
            // new check requires adding its type here.
            return new Type[] { 
                typeof(EnableToolTipsVerificationDescriptor),
                typeof(IsDirectionReversedVerificationDescriptor),
                typeof(IsHorizontalVerificationDescriptor),
                typeof(ItemCountVerificationDescriptor),
                typeof(ReadOnlyVerificationDescriptor),
                typeof(SelectedValueVerificationDescriptor)
            };
        }

        public override Type[] ControlActionTypes
        {
            get
            {
                // Registers the click action type so recorded steps of this type are associated
                // with this translator.
                return new Type[] { typeof(RatingClickAction) };
            }
        }
    }
}
