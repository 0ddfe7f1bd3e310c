/*
 * Extends the RadInput wrapper with state specific to a text box: multiline, password mode, label
 * text and a built-in button. After the base assignment sets InputType, AssignElement looks these
 * up by IDs derived from ClientId, but only when the input is a TextBox.
 */
using System;

using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class RadTextBoxHtmlControl : RadInputHtmlControl
    {
        #region Accessible

        private HtmlAnchor textBoxButton;
        private bool isPassword;
        private string labelMessage;

        public bool IsMultiline
        {
            get { return CallMethod<bool>("isMultiLine()"); }
        }

        public bool IsInPasswordMode
        {
            get { return isPassword; }
            set { isPassword = value; }
        }

        public string LabelMessage
        {
            get { return labelMessage; }
            set { labelMessage = value; }
        }

        public bool ShowButton
        {
            get { return CallMethod<bool>("get_showButton()"); }
        }

        /// <summary>
        /// Throws InvalidOperationException when AssignElement found no anchor with ID ClientId
        /// plus _GoButton, for example Input1_GoButton.
        /// </summary>
        public void ButtonClick()
        {
            if (textBoxButton == null)
            {
                throw new InvalidOperationException("The TextBox built-in button is not enabled!");
            }
            textBoxButton.Click();
        }

        #endregion

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (InputType == RadInputControlType.TextBox)
            {
                textBoxButton = Find.ById<HtmlAnchor>(this.ClientId + "_GoButton");

                // Password mode is read from the element just before the hidden input. It is true
                // only when that element's type attribute is exactly password.
                IsInPasswordMode = HiddenInput.GetPreviousSibling().GetAttributeValueOrEmpty("type") == "password";

                Element labelElement = Find.ById(this.ClientId + "_Label");
                if (labelElement != null)
                {
                    LabelMessage = labelElement.InnerText;
                }
            }
        }
    }
}
