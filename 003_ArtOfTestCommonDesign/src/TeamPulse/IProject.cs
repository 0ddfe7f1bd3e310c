/*
 * Identifies a project by its name and its numeric ID.
 */
namespace ArtOfTest.Common.Design.TeamPulse
{
    public interface IProject
    {
        string Name { get; }
        int ProjectID {get;}
    }
}
