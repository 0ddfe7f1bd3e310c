using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Defines the type of automation elements
    /// </summary>
    public enum AutomationDescriptorType
    {
        /// <summary>
        /// Undefined Descriptor. This can be used for custom Descriptors only. System level Descriptors can not be of type None.
        /// </summary>
        None  = 0x0,

        /// <summary>
        /// A type of automation descriptor that represents an automation wait
        /// </summary>
        Wait = 0x1,

        /// <summary>
        /// A type of automation descriptors that represents an automation verification
        /// </summary>
        Verification = 0x2,

        /// <summary>
        /// A type of automation descriptor that represents an automation action
        /// </summary>
        Action = 0x4,
    }

    /// <summary>
    /// Contains the type of goal of StepPause
    /// </summary>
    public enum StepPauseType
    {
        /// <summary>
        /// No pause
        /// </summary>
        None,

        /// <summary>
        /// Pause before action execution
        /// </summary>
        Before,

        /// <summary>
        /// Paused after action execution
        /// </summary>
        After,
    }

    /// <summary>
    /// A descriptor that represents a quick task. A quick task is some predefined action/wait/verification that should be automatically enabled when the locator is identified. 
    /// </summary>
    public interface IQuickTask
    {
        /// <summary>
        /// Get/sets the role of this task (wait,verification,waitandverification)
        /// </summary>
        QuickTaskRole Role { get; }

        /// <summary>
        /// Initializes the task
        /// </summary>
        bool Initialize(Element currentElement);

        /// <summary>
        /// Returns an AutomationDescriptor that the quick task represents.
        /// </summary>
        AutomationDescriptor GetTask();

        /// <summary>
        /// Returns the display text for this task.
        /// </summary>
        string GetDisplayText();
    }

    /// <summary>
    /// Implement this interface to create a translator or locator that defines a list of quick tasks.
    /// </summary>
    public interface IQuickTasks
    {
        /// <summary>
        /// Must return a list of quick tasks
        /// </summary>
        IQuickTask[] GetQuickTasks();
    }


    /// <summary>
    /// Defines the role of the QuickTask
    /// </summary>
    public enum QuickTaskRole
    {
        /// <summary>
        /// This task will only be returned when a translator is asked to provide Waits
        /// </summary>
        WaitOnly,

        /// <summary>
        /// This task will only be returned when a translator is asked to provide Verifications
        /// </summary>
        VerificationOnly,

        /// <summary>
        /// This task will be return either when requesting verifications or waits.
        /// </summary>
        WaitAndVerification
    }

    /// <summary>
    /// Browser Constraints this descriptor/translator is for.
    /// </summary>
    public enum BrowserConstraints
    {
        /// <summary>
        /// AllBrowsers is the first member and so the default value of a new field, which places no
        /// browser restriction.
        /// </summary>
        AllBrowsers,

        InternetExplorerOnly,

        FirefoxOnly
    }

}
