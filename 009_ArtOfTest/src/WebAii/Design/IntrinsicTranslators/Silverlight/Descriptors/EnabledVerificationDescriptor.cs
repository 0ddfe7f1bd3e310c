using System;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Step that checks, waits for or extracts whether a XAML control is enabled (its IsEnabled
    /// property).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
    [Sentence("Enabled", "enabled {Comparison} {IsEnabled}", false)]
    public class EnabledVerificationDescriptor : PropertyVerificationDescriptor, IQuickTasks
    {
        private static readonly AutomationProperty IsEnabledProperty = new AutomationProperty("IsEnabled", typeof(bool));

        public EnabledVerificationDescriptor()
        {
            Initialize();
        }

        public EnabledVerificationDescriptor(IFrameworkElement element, string comparison, bool value)
            : base(element, IsEnabledProperty, ObjectEqualityComparer.Instance, comparison, value)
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
                Property = IsEnabledProperty;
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
                SetMangledValue(true);
            }
        }

        [SentenceParam("enabled?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        public bool IsEnabled
        {
            get { return (bool)GetMangledValue(); }
            set
            {
                SetMangledValue(value);
                OnPropertyChanged("IsEnabled");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EnabledQuickTask() };
        }

        /// <summary>
        /// "is enabled" / "is disabled": the control's state when the task is offered; elements
        /// without an IsEnabled property get no task.
        /// </summary>
        public class EnabledQuickTask : IQuickTask
        {
            private FrameworkElement _target;
            private bool _enabled;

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
                object value = _target.GetProperty(IsEnabledProperty);
                if (!(value is bool))
                {
                    return false;
                }
                _enabled = (bool)value;
                return true;
            }

            public AutomationDescriptor GetTask()
            {
                return new EnabledVerificationDescriptor(_target, ObjectEqualityComparer.Equal, _enabled);
            }

            public string GetDisplayText()
            {
                return _enabled ? "is enabled" : "is disabled";
            }
        }
    }
}
