using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    /// <summary>
    /// Verifies the selected toggle state index of RadButton control.
    /// </summary>
    public class ButtonSelectedToggleStateIndexQuicktask : RadControlQuickTask
    {
        /// <summary>
        /// Captured in Initialize and passed to the descriptor as is; index 1, for example, shows
        /// as: RadButton selected toggle state index is '1'.
        /// </summary>
        private int selectedIndex;

        /// <summary>
        /// Gets the Display message.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadButton selected toggle state index is '{0}'.", this.selectedIndex);
            }
        }

        /// <summary>
        /// Initializes the Quick Task.
        /// </summary>
        /// <param name="currentElement">The current Element.</param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadButton buttonControl = this.ControlElement.As<RadButton>();
            this.selectedIndex = buttonControl.SelectedToggleStateIndex;

            // The index is read before this check. A true result always means the toggle type is
            // not None, and with None the value read is left unused.
            if (buttonControl.ButtonToggleType == RadButtonControlToggleType.None)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the automation descriptors that simulate the Quick Task.
        /// <para>Quick tasks generate 1 or many descriptors.</para>
        /// </summary>
        /// <returns>List of AutomationDescriptors.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new ButtonSelectedToggleStateIndexDescriptor(this.ControlElement, selectedIndex);
        }
    }
}
