namespace ArtOfTest.Common.Design.TeamPulse
{
    /// <summary>
    /// Represents the properties of a TeamPulse project using the interface.
    /// </summary>
    public interface IProject
    {
        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        /// <value>The project name.</value>
        string Name { get; }

        /// <summary>
        /// Gets the id of the project.
        /// </summary>
        /// <value>The project id.</value>
        int ProjectID { get; }
    }
}
