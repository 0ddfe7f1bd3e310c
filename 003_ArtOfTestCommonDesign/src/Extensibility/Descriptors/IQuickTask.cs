using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Indicates an interface which provides a list of QuickTasks.
    /// </summary>
    public interface IQuickTasks
    {
        /// <summary>
        /// Returns every quick task the provider offers; each one's Initialize decides whether it
        /// applies to the current element.
        /// </summary>
        IQuickTask[] GetQuickTasks();
    }

    /// <summary>
    /// Indicates an interface provides a method with 
    /// which a <see cref="AutomationDescriptor"/> can do when Element Editor initiallizes.
    /// </summary>
    public interface IQuickTask
    {
        /// <summary>
        /// Gets the role of this quick task.
        /// </summary>
        QuickTaskRole Role { get; }
        /// <summary>
        /// Initializes itself with a given <see cref="ITargetElement"/>
        /// </summary>
        /// <param name="currentElement">The ITargetElement this quick task will initialize with.</param>
        /// <returns>Returns true if initialized succesfully. Returns flase if the task will not apply to the current element</returns>
        bool Initialize(ITargetElement currentElement);

        /// <summary>
        /// Gets the AutomationDescriptor this IQuickTask generates.
        /// </summary>
        /// <returns>The AutomationDescriptor</returns>
        AutomationDescriptor GetTask();
        /// <summary>
        /// Gets display text of this quick task. Will be shown as a TreeNode text in Element editor.
        /// </summary>
        /// <returns>The display text.</returns>
        string GetDisplayText();
    }

    /// <summary>
    /// Specifies roles for <see cref="IQuickTask"/>
    /// </summary>
    [Flags()]
    public enum QuickTaskRole
    {
        /// <summary>
        /// Indicates the role is for a Wait task.
        /// </summary>
        Wait = 0,
        /// <summary>
        /// Indicates the role is provide Quick Verifications.
        /// </summary>
        Verification = 1,
        /// <summary>
        /// Indicates the role is for extraction task.
        /// </summary>
        Extraction = 2,
    }
}
