using System;

namespace ArtOfTest.Common.Design.TeamPulse
{
    /// <summary>
    /// Represents the properties of a story's acceptance criteria using the interface.
    /// </summary>
    public interface IStoryAcceptanceCriteria
    {
        /// <summary>
        /// Gets the story name of the criteria.
        /// </summary>
        string StoryName { get; }

        /// <summary>
        /// Gets the title of the criteria.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the date the criteria was created.
        /// </summary>
        DateTime Date { get; }

        /// <summary>
        /// Gets the user that created the criteria.
        /// </summary>
        string CreatedBy { get; }

        /// <summary>
        /// Gets the description of the acceptance criteria.
        /// </summary>
        string Description { get; }
        
        /// <summary>
        /// Gets the id of the acceptance criteria.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the id of the parent project.
        /// </summary>
        int ProjectID { get; }

        /// <summary>
        /// Gets the id of the parent story.
        /// </summary>
        int StoryID { get; }

        /// <summary>
        /// Gets the TeamPulse work item id of the criteria.
        /// </summary>
        int WorkItemId { get; }

        /// <summary>
        /// Gets the current status of the acceptance criteria.
        /// </summary>
        string Status { get; }
    }
}
