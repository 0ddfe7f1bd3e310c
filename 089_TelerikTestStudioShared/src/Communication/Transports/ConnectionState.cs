/*
 * Lists eleven connection states; Unknown comes first, so it is the default (zero) value.
 */
namespace Telerik.TestStudio.Shared.Communication.Transports
{
    public enum ConnectionState
    {
        Unknown,
        Active,
        Connected,
        ConnectQuery,
        Shadowing,
        Disconnected,
        Idle,
        Listening,
        Reset,
        Down,
        Initializing,
    }
}
