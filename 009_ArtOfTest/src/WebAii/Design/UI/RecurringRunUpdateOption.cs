/*
 * How a recurring run is updated; NotSet is the zero default.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    internal enum RecurringRunUpdateOption
    {
        NotSet,
        Edit,
        Delete,
        DeleteOccurrence
    }
}
