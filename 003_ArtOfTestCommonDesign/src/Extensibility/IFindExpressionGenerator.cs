using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Implemented to generate FindExpression and FriendlyName pairs for a ITargetElement.
    /// </summary>
    public interface IFindExpressionGenerator
    {
        /// <summary>
        /// Build a FindExpression and available FriendlyName for specified ITargetElement.
        /// </summary>
        /// <param name="element">The ITargetElement.</param>
        /// <param name="suggestedFriendlyName">the output suggested FriendlyName.</param>
        /// <returns>Return null means unable to build such a FindExpression.</returns>
        /// <remarks>Implementation may use 'Scheme' for expression generation.</remarks>
        IFindExpression BuildFindExpression(ITargetElement element, out string suggestedFriendlyName);
        /// <summary>
        /// Build a FindExpression for specified ITargetElement, without its FriendlyName.
        /// </summary>
        IFindExpression BuildFindExpression(ITargetElement element);
        /// <summary>
        /// The Descriptors list to use for identification of all Descriptors.
        /// </summary>
        /// <value>The Descriptors list to use for identification of all Descriptors.</value>
        IdentificationOptionsScheme Scheme { get; set; }
        /// <summary>
        /// Gets the default descriptors this Ft supports.
        /// </summary>
        IdentificationDescriptorList GetDefaultList();
        /// <summary>
        /// Generate a friendly name for a the given find expression
        /// </summary>
        string GenerateFriendlyName(IFindExpression expression, ITargetElement element);
        /// <summary>
        /// Generate a friendly name for the given element
        /// </summary>
        string GenerateFriendlyName(ITargetElement element);
    }
}
