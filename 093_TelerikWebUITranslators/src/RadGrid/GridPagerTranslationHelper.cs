using System;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common;

using Telerik.Web.UI.Translators.Common;

using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// This is RadGridPager translator's helper class it contains static methods for parsing pager elements
    /// </summary>
    public static class GridPagerTranslationHelper
    {
        /// <summary>
        /// Determines whether the specified element has RadGridPagerHtmlElement parent.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// 	<c>true</c> if the specified element has RadGridPagerHtmlElement parent; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasPagerParent(Element element)
        {
            HtmlAnchor htmlAnchor = null;
            HtmlInputControl htmlInput = null;
            HtmlTableRow tableRow = null;
            HtmlDiv div = null;
            if (element.ElementType == ElementType.Anchor)
            {
                // For an anchor, both the nearest div and the nearest table row are taken from the
                // anchor itself.
                htmlAnchor = element.As<HtmlAnchor>();
                div = htmlAnchor.Parent<HtmlDiv>();
                tableRow = htmlAnchor.Parent<HtmlTableRow>();
            }
            else if (element.ElementType == ElementType.Input &&
                element.GetAttributeValueOrEmpty("class").Contains("rgPage") == true)
            {
                // Only button, submit and image inputs are handled; any other input type is not
                // treated as a pager element.
                switch (element.InputElementType)
                {
                    case InputElementType.Button:
                        htmlInput = element.As<HtmlInputButton>();
                    break;
                    case InputElementType.Submit:
                        htmlInput = element.As<HtmlInputSubmit>();
                        break;
                    case InputElementType.Image:
                        htmlInput = element.As<HtmlInputImage>();
                        break;
                }
                if (htmlInput == null)
                {
                    return false;
                }
                div = htmlInput.Parent<HtmlDiv>();
                tableRow = htmlInput.Parent<HtmlTableRow>();
            }
            else
            {
                return false;
            }

            // Both ancestors must exist and carry the pager class prefixes, compared ordinally so
            // culture does not affect the match.
            return (div != null && tableRow != null) &&
                (div.BaseElement.GetAttributeValueOrEmpty("class")
                .StartsWith("PagerLeft_", StringComparison.Ordinal) &&
                tableRow.BaseElement.GetAttributeValueOrEmpty("class")
                .StartsWith("GridPager_", StringComparison.Ordinal));
        }

        /// <summary>
        /// Determines whether the specified element is next or previous page navigation element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="cssClass">The CSS class.</param>
        /// <returns>
        /// 	<c>true</c> if the specified element is next or previous page navigation element; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNextPreviousPageElement(Element element, string cssClass)
        {
            if(IsPageInput(element, cssClass))
            {
                return true;
            }
            
            if (element.ElementType == ElementType.Anchor)
            {
                Element parentElment = element.Parent;
                // In a two-child span, the input is the sibling of the anchor: index 1 when the
                // anchor comes first, else index 0.
                int inputIndex = element.AbsoluteSiblingTagIndex == 0 ? 1 : 0;
                // The anchor counts only when its parent is a span with exactly two children and
                // the other child is a page input with this class.
                return (parentElment.TagName == "span" && parentElment.Children.Count == 2 &&
                        IsPageInput(parentElment.Children[inputIndex], cssClass));
            }
            return false;
        }

        private static bool IsPageInput(Element element, string cssClass)
        {
            // The class must equal cssClass exactly, so an input that carries extra classes does
            // not match.
            return (element.ElementType == ElementType.Input &&
                element.GetAttributeValueOrEmpty("class").Equals(cssClass));
        }
    }
}
