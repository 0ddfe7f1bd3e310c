using System;
using System.Threading;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.DropdownList
{
    /// <summary>
    /// Represents a wrapper for TelerikBlazorDropdownList implementation
    /// </summary>
    public class TelerikBlazorDropdownList : TelerikBlazorContainerControlBase
    {
        /// <summary>
        /// The data-id of the anchored popup. It is set only when ValidateControl succeeds in
        /// AssignElement; until then, IsExpanded queries an undefined id.
        /// </summary>
        string popupId;

        #region API

        public TelerikBlazorDropdownList()
        {
        }

        public TelerikBlazorDropdownList(Element element) : base(element) { }
        /// <summary>
        /// Indicates whether the list is expanded or not
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                var script = "TelerikBlazor._instances['" + popupId + "']._visible";
                // A null script result, or anything other than "true", counts as collapsed.
                return OwnerBrowser.Actions.InvokeScript(script)?.ToLower() == "true";
            }
        }

        /// <summary>
        /// Indicates whether the list is valid or not
        /// </summary>
        public bool IsValid
        {
            get 
            {
                if ((int)TelerikComponentsVersion < 10000)
                    return !CssClass.Contains("k-invalid");

                return !CssClass.Contains("k-state-invalid");
            }
        }

        /// <summary>
        /// Indicates whether the list is oin focus or not
        /// </summary>
        public bool IsFocused
        {
            get
            {
                // The list counts as focused only when it is the active element and the browser
                // document itself has focus.
                var script = "(function(){" +
                    "{" +
                    "return document.activeElement && document.activeElement.id == '" + ID +
                    "' && document.hasFocus();" +
                    "}})()";
                // Unlike IsExpanded, this has no null check on the script result.
                return OwnerBrowser.Actions.InvokeScript(script).ToLower() == "true";
            }
        }

        public string SelectedItemText
        {
            get
            {
                return (InnerText != null) ? InnerText.Trim() : string.Empty;
            }
        }

        /// <summary>
        /// Toggles the list popup by click or programmatic toggle in TelerikBlazorDropdownList implemenattion
        /// </summary>
        /// <param name="simulateRealClick">Determines whether to use real native click or actions click. False is default.</param>
        /// <param name="delay">How long to wait after toggling before executing the next step. In milliseconds.</param>
        public void ToggleList(bool simulateRealClick = false, int delay = 1500)
        {
            if (simulateRealClick)
            {
                MouseClick();
            }
            else
            {
                Click();
            }
            // A fixed wait for the popup animation. It does not poll IsExpanded.
            Thread.Sleep(delay);
        }

        #endregion

        /// <summary>
        /// Calls Element.As&lt;T&gt; or CastElement&lt;T&gt;. (overridden in control type derived classed to return elements of derived type).
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (ValidateControl())
            {
                popupId = TelerikBlazorContainerControlBaseActions.GetAnchoredElementDataId(this);
            }
        }

        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression(TelerikBlazorDropdownListConstants.ListFindExpression);
        }
    }
}
