/*
 * Selects whether a command asks for a window's general information or its content rectangle.
 */
namespace ArtOfTest.WebAii.Messaging.Process
{
    internal enum WindowInformationCommand
    {
        WindowInformation,
        ContentRectangle
    }
}
