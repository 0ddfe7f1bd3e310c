/*
 * Quick tasks for a RadWindow. Each one captures a single value from the live control when
 * Initialize runs and turns it into a matching verification descriptor. DisplayMessage and GetTask
 * use that captured value, so Initialize must be called first; before that they see 0 or false.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadWindow
{
    public class TopQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// The Top position captured in Initialize; the descriptor from GetTask expects exactly
        /// this value.
        /// </summary>
        private int top;

        protected override string DisplayMessage
        {
            get
            {
                // For example, a captured Top of 120 reads " Top is '120'.".
                return string.Format(" Top is '{0}'.", top.ToString());
            }
        }

        /// <summary>
        /// Calls the base first, then reads Top from the element as a RadWindowHtmlControl; it
        /// reports success in every case.
        /// </summary>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadWindowHtmlControl dock = currentElement.As<RadWindowHtmlControl>();
            top = dock.Top;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new TopVerificationDescriptor(ControlElement, top);
        }
    }

    public class IsPinnedQuickTask : RadControlQuickTask
    {
        private bool isPinned;

        protected override string DisplayMessage
        {
            get
            {
                // Reads ' is pinned.' or ' is not pinned.' depending on the captured flag.
                return String.Format(" {0} pinned.", (isPinned ? "is" : "is not"));
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadWindowHtmlControl dock = currentElement.As<RadWindowHtmlControl>();
            isPinned = dock.IsPinned;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor expects the pinned state seen at Initialize.
            return new IsPinnedVerificationDescriptor(ControlElement, isPinned);
        }
    }

    public class IsModalQuickTask : RadControlQuickTask
    {
        private bool isModal;

        protected override string DisplayMessage
        {
            get
            {
                return String.Format(" {0} modal.", (isModal ? "is" : "is not"));
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadWindowHtmlControl dock = currentElement.As<RadWindowHtmlControl>();
            isModal = dock.IsModal;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor expects the modal state seen at Initialize, not the state at the time
            // it later runs.
            return new IsModalVerificationDescriptor(ControlElement, isModal);
        }
    }

}
