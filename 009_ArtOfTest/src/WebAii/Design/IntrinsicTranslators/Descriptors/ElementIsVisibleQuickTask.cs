/*
 * Defines two quick tasks that propose asserting an element is visible or not visible. Each keeps
 * the target passed to Initialize, whose direct cast throws if it is not a WebAii Element, and
 * accepts any such element. GetTask then builds a VisibleVerificationDescriptor with a fixed
 * expected flag. Neither reads the element's current visibility, so the expectation comes from
 * which class is chosen.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [SupportsImageCapture(true)]
    class ElementIsVisibleQuickTask : IQuickTask
    {
        WebAii.ObjectModel.Element _element;

        public QuickTaskRole Role
        {
            get
            {
                return QuickTaskRole.Verification | QuickTaskRole.Extraction;
            }
        }

        public bool Initialize(Common.ITargetElement currentElement)
        {
            _element = (WebAii.ObjectModel.Element)currentElement;
            return true;
        }

        public AutomationDescriptor GetTask()
        {
            return new VisibleVerificationDescriptor(_element, true);
        }
        
        public string GetDisplayText()
        {
            return "Element is visible";
        }
    }

    /// <summary>
    /// Unlike ElementIsVisibleQuickTask, this class has no SupportsImageCapture attribute.
    /// </summary>
    class ElementIsVisibleNotQuickTask : IQuickTask
    {
        WebAii.ObjectModel.Element _element;
        public QuickTaskRole Role
        {
            get
            {
                return QuickTaskRole.Verification | QuickTaskRole.Extraction;
            }
        }

        public bool Initialize(Common.ITargetElement currentElement)
        {
            _element = (WebAii.ObjectModel.Element)currentElement;
            return true;
        }

        public AutomationDescriptor GetTask()
        {
            return new VisibleVerificationDescriptor(_element,false);
        }

        public string GetDisplayText()
        {
            return "Element is not visible";
        }
    }
}
