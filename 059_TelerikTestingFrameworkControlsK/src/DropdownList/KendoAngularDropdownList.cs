/*
 * Wraps a kendo-dropdownlist element so tests can read whether it is expanded, whether it is
 * focused and which item is selected, and can open or close its popup. AssignElement runs after
 * the base class binds the element. Once the control validates, it finds an inner span using a
 * class expression that depends on whether TelerikComponentsVersion is below 10000.
 * SelectedItemText, SelectedItemValue and ToggleList use that span, and so do IsExpanded and
 * IsFocused from version 10000 on. Below that version, those two read the outer element. When the
 * span is missing, the span-based members return false or an empty string, and ToggleList does
 * nothing.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.DropdownList
{
    public class KendoAngularDropdownList : KendoAngularContainerControlBase
    {
        /// <summary>
        /// Set in AssignElement. It stays null until a validated element is assigned, or when no
        /// matching span exists, so every use goes through null-conditional access.
        /// </summary>
        private HtmlSpan contentSpan;

        public KendoAngularDropdownList():base()
        {
        } 

        public KendoAngularDropdownList(Element element) : base(element)
        {            
        }

        public bool IsExpanded
        {
            get
            {
                // Below version 10000, aria-expanded is read from the outer element. Otherwise it
                // is read from the inner span, giving false when the span is missing.
                if ((int)TelerikComponentsVersion < 10000)
                {
                    return GetValue<bool>("getAttribute('aria-expanded')", false);
                }

                return contentSpan?.GetValue<bool>("getAttribute('aria-expanded')", false)??false;
            }
        }

        public bool IsFocused
        {
            get
            {
                // The branches test different class names: k-focus on the outer element below
                // 10000, and k-state-focused on the inner span otherwise.
                if ((int)TelerikComponentsVersion < 10000)
                {
                    return CssClass.Contains("k-focus");
                }

                return contentSpan?.GetValue<bool>("className.indexOf('k-state-focused') != -1", false) ?? false;
            }
        }

        public string SelectedItemText
        {
            get
            {
                // Returns the span's trimmed inner text, or an empty string when the span or its
                // text is null.
                return contentSpan?.InnerText?.Trim()??string.Empty;
            }
        }

        public string SelectedItemValue
        {
            get
            {
                // Below version 10000 no separate value is read, so the displayed text is returned
                // as the value.
                if ((int) TelerikComponentsVersion < 10000)
                {
                    return SelectedItemText;
                }

                // The id of the active option is parsed by GetValueFromId. A missing span yields
                // null, which that method maps to an empty string.
                var id = contentSpan?.GetValue<string>("getAttribute('aria-activedescendant')",string.Empty);
                return GetValueFromId(id);
            }
        }

        public void ToggleList(bool simulateRealClick = false)
        {
            // With simulateRealClick a real mouse click is used; otherwise Click is used. Either
            // way nothing happens when the span was not found.
            if (simulateRealClick)
            {
                contentSpan?.MouseClick();
                return;
            }

            contentSpan?.Click();
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // The =~ form matches when the class attribute contains the given text.
                if ((int)TelerikComponentsVersion < 10000)
                {
                    contentSpan = Find.ByExpression<HtmlSpan>("class=~k-input-inner");
                }
                else
                {
                    contentSpan = Find.ByExpression<HtmlSpan>("class=~k-dropdown-wrap");
                }
            }
        }

        protected override void InitializeMatchExpression()
        {
            this.matchExpression = new HtmlFindExpression("tagname=kendo-dropdownlist");
        }

        private string GetValueFromId(string id)
        {
            // Null, empty and the literal text undefined all give an empty value.
            if (string.IsNullOrEmpty(id) || id=="undefined")
            {
                return string.Empty;
            }
            var result=string.Empty;
            // Splits the id on hyphens and rejoins every piece from the sixth onward with hyphens.
            // For example, a-b-c-d-e-f-g gives seven pieces and returns f-g. An id with six pieces
            // returns only its last piece, and five or fewer pieces return an empty string.
            var splitResult = id.Split(new char[] { '-' });
            var expectedMinimumLength = 5;
            if (splitResult.Length>expectedMinimumLength)
            {
                result += splitResult[expectedMinimumLength];
                for (int i = expectedMinimumLength+1; i < splitResult.Length; i++)
                {
                    result = result + "-" + splitResult[i];
                }
            }

            return result;
        }
    }
}
