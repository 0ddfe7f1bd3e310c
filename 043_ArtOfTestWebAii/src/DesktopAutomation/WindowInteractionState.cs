/*
 * Interaction states of a window; Running is 0 and the default.
 */
namespace ArtOfTest.WebAii.DesktopAutomation
{
    public enum WindowInteractionState
    {
        Running,
        Closing,
        ReadyForUserInteraction,
        BlockedByModalWindow,
        NotResponding
    }
}
