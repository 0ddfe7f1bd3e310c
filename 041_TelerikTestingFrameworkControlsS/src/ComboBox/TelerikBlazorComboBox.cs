using System;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.ComboBox
{
    /// <summary>
    /// Class providing API for <see cref="TelerikBlazorComboBox"/> component.
    /// </summary>
    public class TelerikBlazorComboBox : TelerikBlazorContainerControlBase
    {
        HtmlInputControl input;
        HtmlControl expandButton;
        private string popupId;

        #region Construction
        /// <summary>
        /// Intantiates a new <see cref="TelerikBlazorComboBox"/> control.
        /// </summary>
        public TelerikBlazorComboBox()
            : base()
        {
        }

        /// <summary>
        /// Instantiates a new <see cref="TelerikBlazorComboBox"/> control.
        /// </summary>
        /// <param name="element"></param>
        public TelerikBlazorComboBox(Element element)
            : base(element)
        {
        }
        #endregion

        /// <summary>
        /// Gets whether the combobox is bound and in an expanded state.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                // This reads the same popup-visibility flag as the multiselect, keyed by the data
                // id set in AssignElement.
                string chipsCountString = $"TelerikBlazor._instances['{popupId}']._visible";
                var result = OwnerBrowser.Actions.InvokeScript(chipsCountString);
                return result?.ToLower() == "true";
            }
        }

        /// <summary>
        /// Gets whether the combobox value is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if ((int)TelerikComponentsVersion < 10000)
                {
                    // Older markup marks an invalid value with k-invalid and newer markup with
                    // k-state-invalid.
                    return !this.CssClass.Contains(TelerikBlazorComboBoxConstants.CssKStateInvalid);
                }
                else
                {
                    return !this.CssClass.Contains(TelerikBlazorComboBoxConstants.R32021CssKStateInvalid);
                }
            }
        }

        /// <summary>
        /// Gets the text displayed (formatted) in the control input.
        /// </summary>
        public string DisplayText
        {
            get
            {
                return input.Value ?? string.Empty;
            }
        }

        /// <summary>
        /// AssignElement method is overriden because the Telerik combo box is a component composed of elements 
        /// and the control should be identifiable by its master element attributes. 
        /// </summary>
        /// <param name="e">The element located on runtime.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                if ((int)TelerikComponentsVersion < 10000)
                {
                    input = Find.ByExpression(TelerikBlazorComboBoxConstants.InputFindExpression).As<HtmlInputControl>();
                    // Unlike the multiselect, this lookup uses no null check, so a missing expand
                    // button makes As fail at assignment time.
                    expandButton = Find.ByExpression(TelerikBlazorComboBoxConstants.ExpandButtonFindExpression).As<HtmlControl>();
                }
                else
                {
                    input = Find.ByExpression(TelerikBlazorComboBoxConstants.R32021InputFindExpression).As<HtmlInputControl>();
                    expandButton = Find.ByExpression(TelerikBlazorComboBoxConstants.R32021ExpandButtonFindExpression).As<HtmlControl>();
                }

                popupId = TelerikBlazorContainerControlBaseActions.GetAnchoredElementDataId(this);
            }
        }

        protected override void InitializeMatchExpression()
        {
            // A single expression covers both markups, since both carry k-combobox and
            // telerik-blazor.
            matchExpression = new HtmlFindExpression(TelerikBlazorComboBoxConstants.FindExpression);
        }

        /// <summary>
        /// Toggles the list of the combobox.
        /// </summary>
        /// <param name="simulateRealClick">Controls whether to use COM or simulate the mouse cursor.</param>
        /// <param name="delay">Custom delay (in ms) after the operation.</param>
        public void ToggleList(bool simulateRealClick = false, int delay = 1500)
        {
            if (simulateRealClick)
            {
                expandButton.MouseClick();
            }
            else
            {
                expandButton.Click();
            }

            Thread.Sleep(delay);
        }

        /// <summary>
        /// Writes text in the input of the combo box.
        /// (When writing text the combobox gets opened automatically).
        /// </summary>
        /// <param name="value">The value to write in the input.</param>
        /// <param name="writeDelay">Delay (in ms) between focusing and writing in the input. We need this so we can ensure that the target has gained focus.</param>
        /// <param name="keyPressDelay">Delay (in ms) between the key presses when writing.</param>
        public void WriteValue(string value, int writeDelay = 500, int keyPressDelay = 50)
        {
            OwnerBrowser.Window.SetFocus();

            input.Focus();
            Thread.Sleep(writeDelay);

            // Ctrl+A selects the current text so the new value or the Delete key replaces it.
            this.OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control, keyPressDelay);

            if (String.IsNullOrEmpty(value))
            {
                this.OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Delete, keyPressDelay);
            }
            else
            {
                this.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(value, keyPressDelay);
            }

            Refresh();
        }
    }
}
