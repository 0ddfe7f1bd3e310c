/*
 * Two wait-role quick tasks keep the element given to Initialize and later build an
 * ExistsVerificationDescriptor for it. They differ only in the boolean passed to that descriptor
 * and in their display text. Initialize must run before GetTask, because GetTask reads the stored
 * element.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    class ElementExistsQuickTask : IQuickTask
    {
        private ITargetElement _element;

        public QuickTaskRole Role { get { return QuickTaskRole.Wait; } }

        public bool Initialize(ITargetElement currentElement)
        {
            this._element = currentElement;
            // Every element is accepted, and each call replaces the stored one.
            return true;
        }

        public AutomationDescriptor GetTask()
        {
            // False here; the does-not-exist task passes true.
            return new ExistsVerificationDescriptor(_element, false);
        }

        public string GetDisplayText()
        {
            return "element exists";
        }
    }

    class ElementExistsNotQuickTask : IQuickTask
    {
        private ITargetElement _element;

        public QuickTaskRole Role { get { return QuickTaskRole.Wait; } }

        public bool Initialize(ITargetElement currentElement)
        {
            this._element = currentElement;
            return true;
        }

        public AutomationDescriptor GetTask()
        {
            // True here, the reverse of the exists task's flag.
            return new ExistsVerificationDescriptor(_element, true);
        }

        public string GetDisplayText()
        {
            return "element does not exist";
        }
    }

}
