/*
 * Names the window actions a command can request: a screenshot, the title, a size state change, or
 * a move.
 */
namespace ArtOfTest.WebAii.Messaging.Process
{
    internal enum WindowActionCommand
    {
        Screenshot,
        Title,
        Normal,
        Minimize,
        Maximize,
        Fullscreen,
        Move
    }
}
