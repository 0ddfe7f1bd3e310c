/*
 * Chooses when a scheduled run notifies: never, or on completion or failures.
 */
namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    public enum NotifyCondition
    {
        NeverNotify,
        OnCompleteOrFailure, 
        OnExecutionFailure, 
        OnTestFailure
    }
}
