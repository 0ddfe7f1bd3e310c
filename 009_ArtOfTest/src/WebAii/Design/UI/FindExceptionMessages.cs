/*
 * Holds fixed user-facing messages for failing to build or retype a find expression; being const,
 * they are compiled into each caller.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    internal static class FindExceptionMessages
    {
        public const string UnableToBuildFindExpression = "Test Studio was not able to build this find expression!";
        public const string IncorrectElementType = "The technology of the element you have selected does not correspond to the current type!";
        /// <summary>
        /// The embedded \n splits this message into two lines.
        /// </summary>
        public const string UnableToBuildFindExpressionRelativeToParent = "Unable to build the new find expression relative to the selected parent group!\nPlease select different group or the top most group and try again.";
    }
}
