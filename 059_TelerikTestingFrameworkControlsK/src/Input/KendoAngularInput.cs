using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Input
{
    /// <summary>
    /// Base for wrappers that hold one inner input; subclasses must set inputElement in
    /// AssignElement or Text and TypeText throw.
    /// </summary>
    public abstract class KendoAngularInput : KendoAngularContainerControlBase
    {
        protected HtmlInputControl inputElement;

        public KendoAngularInput()
        {
        }

        public KendoAngularInput(Element element) : base(element)
        {
        }

        public virtual string Text
        {
            get
            {
                return GetText();
            }
            set
            {
                // The native change event is fired after setting the text, so Angular bindings see
                // the new value.
                OwnerBrowser.Actions.SetText(inputElement.BaseElement, value);
                OwnerBrowser.Actions.InvokeEvent(inputElement.BaseElement, ScriptEventType.OnChange);
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
        }

        #region HtmlInputText/HtmlTextArea Helpers

        public void TypeText(string valueTyped)
        {
            // Default is 50 ms between keys and a 50 ms hold, using the unicode hook.
            TypeText(valueTyped, 50);
        }

        public void TypeText(string valueTyped, int delayBetweenKeypresses)
        {
            TypeText(valueTyped, delayBetweenKeypresses, 50, true);
        }

        //====================================================================================
        /// <summary>
        /// Types textbox value.
        /// </summary>
        /// <param name="valueTyped">String value to type into the wrapped input text/textarea.</param>
        /// <param name="delayBetweenKeypresses">Delay between keypresses in milliseconds.</param>
        /// <param name="keyHoldTime">
        /// Time (ms) during which the key is being held pressed.
        /// </param>
        /// <param name="useUnicode">
        /// Type the text using the unicode keyboard hook, or the standard keyboard playback.</param>
        /// <param name="scrollType">How the input is scrolled into view before typing.</param>
        public void TypeText(string valueTyped, int delayBetweenKeypresses, int keyHoldTime, bool useUnicode = true, ScrollToVisibleType scrollType = ScrollToVisibleType.ScrollToTop)
        {
            // Scroll, focus the browser window, then focus and click the input, so real keystrokes
            // land in it. Dropping a step can send keys elsewhere.
            inputElement.ScrollToVisible(scrollType);
            OwnerBrowser.Window.SetFocus();
            inputElement.Focus();
            inputElement.MouseClick();
            OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(valueTyped, delayBetweenKeypresses, keyHoldTime, useUnicode);
        }

        //====================================================================================
        /// <summary>
        /// Clears the value of the wrapped input text/textarea.
        /// </summary>
        public void Clear()
        {
            // Goes through the Text setter, so a change event still fires.
            Text = "";
        }

        protected virtual string GetText()
        {
            try
            {
                return inputElement.Value ?? string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion
    }    
}
