/*
 * Maps a WebAii Element to a typed HTML control wrapper, or to that wrapper's Type. It switches on
 * the element's tag kind and, for input elements, on the input kind. Any kind not listed returns
 * null. GetControl and GetControlType pass input elements to their input counterparts, so each
 * pair must be extended together when a kind is added. Two small utilities sit alongside: an array
 * of consecutive integers and whitespace collapsing.
 */
using System;
using System.Text.RegularExpressions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public static class CommonHelper
    {
        public static HtmlControl GetControl(Element element)
        {
            // Table cells and header cells both become HtmlTableCell. Kinds not listed, such as
            // div, give null, so callers must handle a null result.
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
                case ElementType.TableCell:
                case ElementType.TableHeader:
                    return element.As<HtmlTableCell>();
                case ElementType.TableRow:
                    return element.As<HtmlTableRow>();
                default:
                    return null;
            }
        }

        public static HtmlInputControl GetInputControl(Element element)
        {
            // Reached from GetControl for input elements. Input kinds not listed, such as hidden
            // or file, give null.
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

        public static Type GetControlType(Element element)
        {
            // Covers fewer kinds than GetControl. Only anchors, spans and three input kinds give a
            // type, so an image element gets an HtmlImage from GetControl but null here.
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

        public static Type GetInputControlType(Element element)
        {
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
        /// Builds 0 up to count-1, so GenArray(3) gives {0,1,2}. A count of zero gives an empty
        /// array, and a negative count throws when the array is allocated.
        /// </summary>
        public static int[] GenArray(int count)
        {
            int[] result =  new int[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = i;
            }

            return result;
        }

        public static string RemoveWhiteSpaces(string stringToModify)
        {
            // Replaces every run of whitespace, including tabs and newlines, with one space, so "a
            // \t\n b" becomes "a b". Leading and trailing runs become a single space rather than
            // being removed.
            Regex regex = new Regex("\\s+");
            return regex.Replace(stringToModify, " ");
        }
    }
}
