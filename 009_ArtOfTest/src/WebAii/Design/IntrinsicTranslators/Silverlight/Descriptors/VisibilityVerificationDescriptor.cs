using System;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Step that checks, waits for or extracts whether a XAML element is visible (its Visibility
    /// property, Visible or Collapsed).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
    [Sentence("Visibility", "visibility {Comparison} {Visibility}", false)]
    public class VisibilityVerificationDescriptor : PropertyVerificationDescriptor, IQuickTasks
    {
        public VisibilityVerificationDescriptor()
        {
            Initialize();
        }

        public VisibilityVerificationDescriptor(IFrameworkElement element, string comparison, Visibility value)
            : base(element, FrameworkElement.VisibilityProperty, ObjectEqualityComparer.Instance, comparison, value)
        {
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            Initialize();
        }

        private void Initialize()
        {
            if (Property == null)
            {
                Property = FrameworkElement.VisibilityProperty;
            }
            if (Comparer == null)
            {
                Comparer = ObjectEqualityComparer.Instance;
            }
            if (Comparison == null)
            {
                Comparison = ObjectEqualityComparer.Equal;
            }
            if (GetMangledValue() == null)
            {
                SetMangledValue(Visibility.Visible);
            }
        }

        [SentenceParam("visibility?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        public Visibility Visibility
        {
            get { return (Visibility)GetMangledValue(); }
            set
            {
                SetMangledValue(value);
                OnPropertyChanged("Visibility");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new VisibilityQuickTask() };
        }

        /// <summary>
        /// "is visible" / "is collapsed": the element's visibility when the task is offered.
        /// </summary>
        public class VisibilityQuickTask : IQuickTask
        {
            private FrameworkElement _target;
            private Visibility _visibility;

            public QuickTaskRole Role
            {
                get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; }
            }

            public bool Initialize(ITargetElement currentElement)
            {
                _target = currentElement as FrameworkElement;
                if (_target == null)
                {
                    return false;
                }
                _visibility = _target.Visibility;
                return true;
            }

            public AutomationDescriptor GetTask()
            {
                return new VisibilityVerificationDescriptor(_target, ObjectEqualityComparer.Equal, _visibility);
            }

            public string GetDisplayText()
            {
                return _visibility == Visibility.Visible ? "is visible" : "is collapsed";
            }
        }
    }
}
