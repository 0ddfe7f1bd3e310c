/*
 * Recognises RadDataPager elements on a page and turns clicks recorded inside them into
 * DataPagerPagingActionDescriptor steps. The locator matches the pager's wrapping div.
 * TranslateCommand inspects the clicked element's id, CSS class, element type and text to choose a
 * PagerActionType and the data each descriptor constructor needs. GetVerifications offers the
 * page-index and page-count/size verifications for the located pager. Only click commands are
 * translated; anything unmatched returns false with a null descriptor.
 */
namespace Telerik.WebAii.Design.Translators.Html.DataPager
{
    using System;
    using System.Linq;
    using ArtOfTest.Common;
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

    /// <summary>
    /// The RadDataPager translator.
    /// </summary>
    public class DataPagerTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        #region Fields

        /// <summary>
        /// Built on the first read of Locators and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions = null;

        #endregion

        #region Props

        /// <summary>
        /// Gets an array of ControlLocators.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    // Matches div elements whose class attribute contains RadDataPager_.
                    HtmlFindExpression exp1 = new HtmlFindExpression("class=~RadDataPager_", "tagname=div");
                    this.findExpressions = new HtmlFindExpression[] { exp1 };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// Gets the control type.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(RadDataPager); }
        }

        /// <summary>
        /// Gets the supported action types.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get { return new Type[] { typeof(DataPagerPagingActionDescriptor) }; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Translated the specified captured command.
        /// </summary>
        /// <param name="translatorLocatorElement">The located element.</param>
        /// <param name="command">The captured command.</param>
        /// <param name="recordedDescriptor">The recorded descriptor.</param>
        /// <returns>True if command is supported, otherwise false.</returns>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element commandElement = command.Element as Element;
            RadDataPager dataPager = translatorLocatorElement.As<RadDataPager>();

            var cssClassAttribute = commandElement.CssClassAttributeValue;

            // Read up front even though only the Go-button path stores it; a pager without the
            // numeric text box yields null.
            var numericTextBoxValue = dataPager.PagerNumericTextBox != null ? dataPager.PagerNumericTextBox.InputValue : null;

            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // A button click is identified by "Button" in the id of the element or of its
                // parent, so a click on an inner node of a button is also caught.
                if (commandElement.IdAttributeValue.Contains("Button") || commandElement.Parent.IdAttributeValue.Contains("Button"))
                {
                    // This test must come before the rdpPage test, because rdpPagerButton also
                    // contains rdpPage; only this branch keeps the text-box value.
                    if (cssClassAttribute == "rdpPagerButton")
                    {
                        recordedDescriptor = new DataPagerPagingActionDescriptor(translatorLocatorElement, PagerActionType.NextPreviousGo, numericTextBoxValue, cssClassAttribute);
                        return true;
                    }

                    // Other classed buttons, such as rdpPageNext, are also recorded as
                    // NextPreviousGo; the stored class later decides the pager method.
                    if (cssClassAttribute.Contains("rdpPage"))
                    {
                        recordedDescriptor = new DataPagerPagingActionDescriptor(translatorLocatorElement, PagerActionType.NextPreviousGo, cssClassAttribute);
                        return true;
                    }

                    string[] idAttributeParts;

                    if (commandElement.IdAttributeValue.Contains("Button"))
                    {
                        idAttributeParts = commandElement.IdAttributeValue.Split('_');
                    }
                    else
                    {
                        idAttributeParts = commandElement.Parent.IdAttributeValue.Split('_');
                    }

                    // A button without a pager class is matched by the last underscore-separated
                    // part of its id, with "Button" removed. For example, an id ending in
                    // "_NextButton" gives "Next" and so PagerActionType.Next. If no enum name
                    // matches, the method falls through and returns false.
                    foreach (PagerActionType pagerAction in Enum.GetValues(typeof(PagerActionType)))
                    {
                        string actionType = idAttributeParts[idAttributeParts.Length - 1].Replace("Button", string.Empty);
                        if (pagerAction.ToString() == actionType)
                        {
                            PagerActionType pagerActionType = pagerAction;
                            recordedDescriptor = new DataPagerPagingActionDescriptor(translatorLocatorElement, pagerActionType, cssClassAttribute);
                            return true;
                        }
                    }
                }
                else if (commandElement.ElementType == ElementType.Span || commandElement.ElementType == ElementType.Anchor)
                {
                    // Numbered page links sit in a div whose class contains rdpNumPart.
                    if (commandElement.As<HtmlControl>().Parent<HtmlDiv>().CssClass.Contains("rdpNumPart"))
                    {
                        // An ellipsis link jumps a block of pages. The cast selects the
                        // class-taking constructor, which leaves CssClass null.
                        if ("...".Equals(commandElement.InnerText))
                        {
                            PagerActionType pagerActionType = GetNextPreviousPagesType(commandElement);
                            recordedDescriptor = new DataPagerPagingActionDescriptor(translatorLocatorElement, pagerActionType, (string)null);
                            return true;
                        }

                        // Any other link text is taken as the page number; int.Parse throws
                        // FormatException on non-numeric text.
                        recordedDescriptor = new DataPagerPagingActionDescriptor(translatorLocatorElement, PagerActionType.NumberPart, int.Parse(commandElement.InnerText));
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the translator verifications
        /// </summary>
        /// <returns>Array of Type</returns>
        public Type[] GetVerifications()
        {
            return new Type[] {
                typeof(CurrentPageIndexVerificationDescriptor),
                typeof(Telerik.WebAii.Design.Translators.Html.DataPager.DataPagerStateVerificationDescriptor)
            };
        }

        /// <summary>
        /// Gets the type of the action. (Next/Previous pages).
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>PagerActionType</returns>
        private static PagerActionType GetNextPreviousPagesType(Element element)
        {
            // Finds the last anchor in the enclosing div; LINQ's Last throws
            // InvalidOperationException if the div has no anchors.
            HtmlAnchor lastAnchor = CommonHelper.GetControl(element).Parent<HtmlDiv>().Find.AllControls<HtmlAnchor>().Last();

            // A click on the span inside an anchor is compared through its parent anchor.
            if (element.ElementType == ElementType.Span)
                element = element.Parent;

            // The ellipsis in the last position leads forward; an ellipsis anywhere else leads
            // back.
            if (element.Equals(lastAnchor.BaseElement))
                return PagerActionType.NextPages;
            else
                return PagerActionType.PreviousPages;
        }

        #endregion
    }
}
