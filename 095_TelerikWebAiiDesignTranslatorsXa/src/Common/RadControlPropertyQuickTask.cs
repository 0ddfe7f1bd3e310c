namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    using System.Linq;

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;


    /// <summary>
    /// Base for the quick tasks that capture one property value from an element at attach time.
    /// GetTask then turns that value into a verification that expects the same value.
    /// </summary>
    public abstract class RadControlPropertyQuickTask : IQuickTask
    {
        /// <summary>
        /// Instantiate automation task which will be called when this action ataches to the element
        /// </summary>
        /// <returns>Task describing action to take</returns>
        public abstract AutomationDescriptor GetTask();


        /// <summary>
        /// The key of the control element
        /// </summary>
        private string controlKey;
        /// <summary>
        /// The control element
        /// </summary>
        private FrameworkElement controlElement;
        /// <summary>
        /// The value of the control element
        /// </summary>
        private object controlValue;

        /// <summary>
        /// Gets the role for this quick task
        /// </summary>
        public QuickTaskRole Role { get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; } }

        /// <summary>
        /// Gets the control element
        /// </summary>
        protected FrameworkElement ControlElement
        {
            // Stays null until one of the Initialize overloads has run.
            get { return controlElement; }
        }
        /// <summary>
        /// Gets the key of the control element
        /// </summary>
        protected string ControlKey
        {
            get { return controlKey; }
        }
        /// <summary>
        /// Gets the value from the control element
        /// </summary>
        protected object Value
        {
            get { return this.controlValue; }
        }

        /// <summary>
        /// Gets the formated description of the property validation
        /// </summary>
        protected virtual string Description
        {
            // Formats the captured value with its default ToString. For example, a width of 120.5
            // shows as "bar item width is '120.5'."
            get { return string.Format("{0} is '{1}'.", this.PropertyDescription, this.Value); }
        }
        /// <summary>
        /// Gets the description of the property
        /// </summary>
        protected virtual string PropertyDescription
        {
            // Subclasses override this. Otherwise the label starts with an empty description.
            get { return string.Empty; }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="RadControlPropertyQuickTask" /> class
        /// </summary>
        protected RadControlPropertyQuickTask()
        {
        }


        /// <summary>
        /// Returns the visible label text for this quick task
        /// </summary>
        /// <returns>The visible label text</returns>
        public virtual string GetDisplayText()
        {
            // For example, this gives "baritem: bar item height is '30'.". It is only meaningful
            // after Initialize has stored the key and value.
            return ControlKey + ": " + Description;
        }

        /// <summary>
        /// Initializes the specified key, element and value
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="element">The element</param>
        /// <param name="value">The value</param>
        public void Initialize(string key, FrameworkElement element, object value)
        {
            // Overwrites any earlier capture, so calling Initialize again replaces the key,
            // element and value.
            this.controlKey = key;
            this.controlElement = element;
            this.controlValue = value;
        }

        /// <summary>
        /// Implementations read the property from the target and store it through the
        /// three-argument overload. They return whether the task applies.
        /// </summary>
        public abstract bool Initialize(ITargetElement currentElement);
    }
}
