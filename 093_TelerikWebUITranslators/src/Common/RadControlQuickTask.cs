using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.Common
{
    /// <summary>
    /// Base class for all RadControls QuickTasks.
    /// </summary>
    public abstract class RadControlQuickTask : IQuickTask
    {
        #region Fields (2)

        Element element;

        string prefix;

        #endregion Fields 

        #region Properties (3)

        /// <summary>
        /// Gets the role of the quick task.
        /// </summary>
        public QuickTaskRole Role
        {
            // Every RadControl quick task is offered as a verification, and subclasses cannot
            // change this.
            get
            {
                return QuickTaskRole.Verification;
            }
        }

        /// <summary>
        /// Gets the control Element passed to Initialize function.
        /// </summary>
        protected Element ControlElement
        {
            get
            {
                return element;
            }
            set
            {
                element = value;
            }
        }

        /// <summary>
        /// Gets the custom prefix for QuickTasks which is an individual RadControl name.
        /// </summary>
        protected string CustomPrefix
        {
            get
            {
                return prefix;
            }
            set
            {
                prefix = value;
            }
        }

        #endregion Properties 

        #region Methods (3)

        // Public Methods (3) 

        /// <summary>
        /// Initalizes the quick task display.
        /// </summary>
        /// <param name="currentElement">@The element from the active control when the user selected 
        /// the quick task menu.</param>
        /// <returns>True if the quick task is applicable for the given element, False otherwise</returns>
        public virtual bool Initialize(Element currentElement)
        {
            // The default prefix is the fifth dot-separated segment of the type's full name, e.g.
            // Telerik.Web.UI.Translators.RadWindow.StatusQuickTask → "RadWindow". A type name with
            // fewer than five segments throws IndexOutOfRangeException.
            return Initialize(currentElement, GetType().FullName.Split('.')[4]);
        }

        /// <summary>
        /// Initalizes the quick task display.
        /// </summary>
        /// <param name="currentElement">@The element from the active control when the user selected 
        /// the quick task menu.</param>
        /// <param name="name">Custom name for the Quick Task.</param>
        /// <returns>True if the quick task is applicable for the given element, False otherwise</returns>
        public virtual bool Initialize(Element currentElement, string name)
        {
            // The base accepts every element. Overrides return false to keep the task out of the
            // menu.
            ControlElement = currentElement;
            CustomPrefix = name;
            return true;
        }

        /// <summary>
        /// Gets the display text for the quick task menu.
        /// </summary>
        /// <returns>The quick task text.</returns>
        public string GetDisplayText()
        {
            // The text reads "<prefix>: <message>", e.g. "RadWindow: status is empty.".
            return string.Format(CustomPrefix + ": " + DisplayMessage);
        }

        #endregion Methods 

        #region Abstracts (2)

        // Methods (1) 

        /// <summary>
        /// Gets the AutomationDescriptor object to execute when the QuickTask
        /// display is selected by the user. 
        /// </summary>
        public abstract AutomationDescriptor GetTask();

        // Properties (1) 


        /// <summary>
        /// Gets the automation quick task description.
        /// </summary>
        protected abstract string DisplayMessage { get; }

        #endregion Abstracts 
    }
}
