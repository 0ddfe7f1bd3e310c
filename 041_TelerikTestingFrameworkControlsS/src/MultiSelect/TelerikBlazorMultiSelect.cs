using System;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.Drawer;
using Telerik.TestingFramework.Controls.SynoNia.Blazor.ListView;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.MultiSelect
{
    /// <summary>
    /// Class providing API for <see cref="TelerikBlazorMultiSelect"/> component.
    /// </summary>
    public class TelerikBlazorMultiSelect : TelerikBlazorContainerControlBase
    {
        HtmlInputControl input;
        HtmlControl clearAllButton;
        private string popupId;

        #region Construction
        /// <summary>
        /// Intantiates a new <see cref="TelerikBlazorMultiSelect"/> control.
        /// </summary>
        public TelerikBlazorMultiSelect()
            : base()
        {
        }

        /// <summary>
        /// Instantiates a new <see cref="TelerikBlazorMultiSelect"/> control.
        /// </summary>
        /// <param name="element"></param>
        public TelerikBlazorMultiSelect(Element element)
            : base(element)
        {
        }
        #endregion

        /// <summary>
        /// Gets the number of selected items displayed as chips in the control.
        /// </summary>
        public int SelectedItemsCount
        {
            get
            {
                int chipsCount = 0;

                // Components version values below 10000 use the older markup, where chips sit
                // inside a k-chip-list element; from 10000 on, the chips are the direct children
                // of the first k-reset element.
                if ((int)TelerikComponentsVersion < 10000)
                {
                    // The script result comes back as a string, so a missing element shows up as
                    // empty or as the literal text "undefined" and not as null.
                    string chipListValue = CallMethod<string>("getElementsByClassName('k-chip-list')[0]");

                    if (!string.IsNullOrEmpty(chipListValue) && chipListValue != "undefined")
                    {
                        // If parsing fails, TryParse leaves chipsCount at 0, so an unreadable
                        // result counts as no chips.
                        int.TryParse(CallMethod<string>("getElementsByClassName('k-chip-list')[0].getElementsByClassName('k-chip').length"), out chipsCount);
                    }
                }
                else
                {
                    string kResetListValue = CallMethod<string>("getElementsByClassName('k-reset')[0]");

                    if (!string.IsNullOrEmpty(kResetListValue) && kResetListValue != "undefined")
                    {
                        // This counts every child of k-reset, so any child element that is not a
                        // chip would be counted too.
                        int.TryParse(CallMethod<string>("getElementsByClassName('k-reset')[0].children.length"), out chipsCount);
                    }
                }

                return chipsCount;
            }
        }

        /// <summary>
        /// Gets whether the multiselect is bound and in an expanded state.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                // popupId is set only in AssignElement, so this script reads the popup instance
                // that belongs to this control's anchored element.
                string chipsCountString = $"TelerikBlazor._instances['{popupId}']._visible";
                var result = OwnerBrowser.Actions.InvokeScript(chipsCountString);
                // Any script result other than "true" (compared without case), including null,
                // reads as collapsed.
                return result?.ToLower() == "true";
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
        /// AssignElement method is overriden because the Telerik multi select is a component composed of elements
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
                    input = Find.ByExpression(TelerikBlazorMultiSelectConstants.InputFindExpression).As<HtmlInputControl>();
                    // The clear-all button may be absent, for example when nothing is selected, so
                    // a failed lookup leaves it null and ClearAll looks it up again later.
                    clearAllButton = Find.ByExpression(TelerikBlazorMultiSelectConstants.ClearAllButtonFindExpression)?.As<HtmlControl>();
                }
                else
                {
                    input = Find.ByExpression(TelerikBlazorMultiSelectConstants.R32021InputFindExpression).As<HtmlInputControl>();
                    clearAllButton = Find.ByExpression(TelerikBlazorMultiSelectConstants.R32021ClearAllButtonFindExpression)?.As<HtmlControl>();
                }

                // This must run after base.AssignElement so the data id is read from the element
                // that was just assigned.
                popupId = TelerikBlazorContainerControlBaseActions.GetAnchoredElementDataId(this);
            }
        }

        protected override void InitializeMatchExpression()
        {
            if ((int)TelerikComponentsVersion < 10000)
            {
                matchExpression = new HtmlFindExpression(TelerikBlazorMultiSelectConstants.MultiSelectFindExpression);
            }
            else
            {
                matchExpression = new HtmlFindExpression(TelerikBlazorMultiSelectConstants.R32021MultiSelectFindExpression);
            }
        }

        /// <summary>
        /// Toggles the list of the multi select.
        /// </summary>
        /// <param name="simulateRealClick">Controls whether to use COM or simulate the mouse cursor.</param>
        /// <param name="delay">Custom delay (in ms) after the operation.</param>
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

            Thread.Sleep(delay);
        }

        /// <summary>
        /// Clears all the selected items.
        /// </summary>
        /// <param name="simulateRealClick">Controls whether to use COM or simulate the mouse cursor.</param>
        /// <param name="delay">Custom delay (in ms) after the operation.</param>
        public void ClearAll(bool simulateRealClick = false, int delay = 1500)
        {
            // The button is looked up again here because it may have been rendered only after
            // chips were added.
            if (clearAllButton == null)
            {
                if ((int)TelerikComponentsVersion < 10000)
                {
                    clearAllButton = Find.ByExpression(TelerikBlazorMultiSelectConstants.ClearAllButtonFindExpression)?.As<HtmlControl>();
                }
                else
                {
                    clearAllButton = Find.ByExpression(TelerikBlazorMultiSelectConstants.R32021ClearAllButtonFindExpression)?.As<HtmlControl>();
                }
            }

            if (simulateRealClick)
            {
                // If the button still cannot be found, no click happens, but the delay below still
                // runs.
                clearAllButton?.MouseClick();
            }
            else
            {
                clearAllButton?.Click();
            }

            Thread.Sleep(delay);
        }

        /// <summary>
        /// Writes text in the input of the multi select
        /// </summary>
        /// <param name="value">The value to write in the input.</param>
        /// <param name="writeDelay">Delay (in ms) between focusing and writing in the input. We need this so we can ensure that the target has gained focus.</param>
        /// <param name="keyPressDelay">Delay (in ms) between the key presses when writing.</param>
        public void WriteValue(string value, int writeDelay = 500, int keyPressDelay = 50)
        {
            // The browser window gets focus first because the key presses below go through the
            // desktop keyboard, which types into whatever window has focus.
            OwnerBrowser.Window.SetFocus();

            input.Focus();
            Thread.Sleep(writeDelay);

            // Ctrl+A selects any existing text so that the typed value or the Delete key replaces
            // it instead of adding to it.
            this.OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control, keyPressDelay);

            if (String.IsNullOrEmpty(value))
            {
                // A null or empty value clears the input by deleting the selected text.
                this.OwnerBrowser.Manager.Desktop.KeyBoard.KeyPress(System.Windows.Forms.Keys.Delete, keyPressDelay);
            }
            else
            {
                this.OwnerBrowser.Manager.Desktop.KeyBoard.TypeText(value, keyPressDelay);
            }

            // Refresh picks up the DOM that changed while typing.
            Refresh();
        }
    }
}
