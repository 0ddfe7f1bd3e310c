using System.Text.RegularExpressions;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Maps generic page elements to the matching typed HTML control wrappers.
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// Returns custrom instance of the given element
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static HtmlControl GetControl(this Element element)
        {
            // Header and data cells share the HtmlTableCell wrapper. Element types not listed here
            // return null, so callers must check the result.
            switch (element.ElementType)
            {
                case ElementType.Anchor:
                    return element.As<HtmlAnchor>();
                case ElementType.Input:
                    return GetInputControl(element);
                case ElementType.Image:
                    return element.As<HtmlImage>();
                case ElementType.Span:
                    return element.As<HtmlSpan>();
                case ElementType.TextArea:
                    return element.As<HtmlTextArea>();
                case ElementType.TableRow:
                    return element.As<HtmlTableRow>();
                case ElementType.TableHeader:
                case ElementType.TableCell:
                    return element.As<HtmlTableCell>();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the custom instance of the given input element
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static HtmlInputControl GetInputControl(Element element)
        {
            // Only these input kinds are wrapped. File, hidden and other inputs return null.
            switch (element.InputElementType)
            {
                case InputElementType.Button:
                    return element.As<HtmlInputButton>();
                case InputElementType.Submit:
                    return element.As<HtmlInputSubmit>();
                case InputElementType.Image:
                    return element.As<HtmlInputImage>();
                case InputElementType.CheckBox:
                    return element.As<HtmlInputCheckBox>();
                case InputElementType.Radio:
                    return element.As<HtmlInputRadioButton>();
                case InputElementType.Text:
                    return element.As<HtmlInputText>();
                case InputElementType.Password:
                    return element.As<HtmlInputPassword>();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the type of the given element
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static System.Type GetControlType(Element element)
        {
            // This covers fewer kinds than GetControl: images, spans inside tables, rows and cells
            // all return null here.
            switch (element.ElementType)
            {
                case ElementType.Anchor:
                    return typeof(HtmlAnchor);
                case ElementType.Span:
                    return typeof(HtmlSpan);
                case ElementType.Input:
                    return GetInputControlType(element);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the type of the given input element
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static System.Type GetInputControlType(Element element)
        {
            // Only checkbox, radio and text inputs map to a type. Buttons, submits and passwords
            // return null even though GetInputControl wraps them.
            switch (element.InputElementType)
            {
                case InputElementType.CheckBox:
                    return typeof(HtmlInputCheckBox);
                case InputElementType.Radio:
                    return typeof(HtmlInputRadioButton);
                case InputElementType.Text:
                    return typeof(HtmlInputText);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns an array with count position, starting from 0
        /// Example: count = 3 returns {0, 1, 2}
        /// </summary>
        /// <param name="count">Number of positions</param>
        /// <returns>The genarated array</returns>
        public static int[] GenArray(int count)
        {
            // A count of 0 returns an empty array. A negative count throws OverflowException from
            // the array allocation.
            int[] points = new int[count];
            for (int index = 0; index < count; index++)
            {
                points[index] = index;
            }
            return points;
        }

        /// <summary>
        /// Removes multiple whitespaces and sets it to single whitespace
        /// using regex (\s+)
        /// </summary>
        /// <param name="stringToModify">String to modify</param>
        /// <returns></returns>
        public static string RemoveWhiteSpaces(string stringToModify)
        {
            // Leading and trailing whitespace runs also become a single space rather than being
            // trimmed. For example, "  a\n b " becomes " a b ". A null input throws.
            Regex regex = new Regex(@"\s+");

            // remove all whitespaces and set it to ' '
            return regex.Replace(stringToModify, " ");
        }
    }
}
