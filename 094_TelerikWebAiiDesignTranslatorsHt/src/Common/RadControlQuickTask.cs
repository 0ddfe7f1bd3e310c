/*
 * Shared base for the RadControl quick tasks. Initialize stores the selected element and a name
 * prefix; subclasses call it first and then read control state in their own override.
 * GetDisplayText joins the prefix with the subclass's DisplayMessage. Initialize must run before
 * GetDisplayText or GetTask, since both rely on the stored element and prefix.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Design.Translators.Html.Common
{
    public abstract class RadControlQuickTask : IQuickTask
    {
        private Element element;
        private string prefix;

        public virtual QuickTaskRole Role
        {
            // The default role combines verification and extraction; RadControlIsOrIsNotQuickTask
            // narrows it to verification only.
            get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; }
        }

        protected Element ControlElement
        {
            get { return element; }
            set { element = value; }
        }

        protected string CustomPrefix
        {
            get { return prefix; }
            set { prefix = value; }
        }

        protected abstract string DisplayMessage { get; }

        public virtual bool Initialize(ITargetElement currentElement)
        {
            // The prefix defaults to the control namespace name that RadControlLocator returns for
            // the concrete task type.
            return Initialize(currentElement, RadControlLocator.GetControlNamespaceName(GetType()));
        }

        public virtual bool Initialize(ITargetElement currentElement, string name)
        {
            // The cast requires the target to be an Element; any other ITargetElement throws
            // InvalidCastException.
            ControlElement = (Element)currentElement;
            CustomPrefix = name;

            // The base always accepts the element; subclasses decide whether their task is
            // offered.
            return true;
        }

        public string GetDisplayText()
        {
            // A null prefix yields text starting with ": ", because string concatenation treats
            // null as empty.
            return CustomPrefix + ": " + DisplayMessage;
        }

        public abstract AutomationDescriptor GetTask();
    }
}
