/*
 * Read-only view of a story acceptance criterion, tied to its story and its project by numeric
 * IDs.
 */
using System;

namespace ArtOfTest.Common.Design.TeamPulse
{
    public interface IStoryAcceptanceCriteria
    {
        string StoryName { get; }
        string Title { get; }
        DateTime Date { get; }
        string CreatedBy { get; }
        string Description { get; }
        int Id { get; }
        int ProjectID { get; }
        int StoryID { get; }
    }
}
