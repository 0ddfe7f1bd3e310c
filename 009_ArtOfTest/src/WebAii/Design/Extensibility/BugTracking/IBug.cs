using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.Extensibility.BugTracking
{
    /// <summary>
    /// Interface that represents a bug.
    /// </summary>
    public interface IBug
    {
        /// <summary>
        /// Gets or sets who the bug is assigned to.
        /// </summary>
        string AssignedTo { get; set; }

        /// <summary>
        /// Gets attachments.
        /// </summary>
        List<IBugAttachment> Attachments { get; }

        /// <summary>
        /// Gets author of this bug.
        /// </summary>
        string Author { get; }

        /// <summary>
        /// Gets date created.
        /// </summary>
        DateTime CreatedDate { get; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets the bug number.
        /// </summary>
        int ID { get; }

        /// <summary>
        /// Gets or sets the bug priority. 
        /// This priority allows a comparison operator and
        /// can vary from one custom BugTracker to another.
        /// Please apply the proper value when integrating
        /// with the BugTracker in question.
        /// </summary>
        int Priority { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        string Title { get; set; }
    }
}
