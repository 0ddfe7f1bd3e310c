/*
 * Four notification conditions; NeverNotify is zero and therefore the default.
 */
namespace Telerik.TestStudio.Shared.Communication.Transports
{
    public enum NotifyCondition
    {
        NeverNotify,
        OnCompleteOrFailure,
        OnExecutionFailure,
        OnTestFailure
    }
}
