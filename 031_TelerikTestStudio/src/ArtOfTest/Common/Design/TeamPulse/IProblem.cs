namespace ArtOfTest.Common.Design.TeamPulse
{
    /// <summary>
    /// Represents the properties of a problem using the interface.
    /// </summary>
    public interface IProblem
    {
        /// <summary>
        /// Gets the user who created the problem.
        /// </summary>
        /// <value>The creator of the problem.</value>
        string CreatedBy{get;}

        /// <summary>
        /// Gets the description of the problem.
        /// </summary>
        /// <value>The description of the problem.</value>
        string Description { get; }

        /// <summary>
        /// Gets the priority of the problem.
        /// </summary>
        /// <value>The priority of the problem.</value>
        int Priority { get; }

        /// <summary>
        /// Gets the user assigned to the problem.
        /// </summary>
        /// <value>The assigned user to the problem.</value>
        string AssignedTo { get; }

        /// <summary>
        /// Gets the id of the problem.
        /// </summary>
        /// <value>The id of the problem.</value>
        int ProblemID { get; }

        /// <summary>
        /// Gets the Name of the problem.
        /// </summary>
        /// <value>The name of the problem.</value>
        string Name { get; }
    }
}
