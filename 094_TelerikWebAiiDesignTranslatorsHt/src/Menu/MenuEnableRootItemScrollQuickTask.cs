/*
 * Captures a RadMenu's EnableRootItemScroll flag during Initialize and builds both the display
 * text and the verification descriptor from that stored value. Call Initialize first, because
 * DisplayMessage and GetTask read only the field. Before Initialize runs, the field is false by
 * default.
 */
using System;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    public class MenuEnableRootItemScrollQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Snapshot of the menu flag taken in Initialize; it is what GetTask turns into the
        /// expected state.
        /// </summary>
        bool scrollEnabled;

        protected override string DisplayMessage
        {
            get
            {
                return String.Format("EnableRootItemScroll property is '{0}'.", scrollEnabled);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new MenuEnableRootItemScrollVerificationDescriptor(ControlElement, scrollEnabled);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // ControlElement is read only after this base call.
            base.Initialize(currentElement);

            RadMenu menu = ControlElement.As<RadMenu>();
            scrollEnabled = menu.EnableRootItemScroll;

            // Returns true regardless of the flag, so the flag value never decides the return.
            return true;
        }
    }
}
