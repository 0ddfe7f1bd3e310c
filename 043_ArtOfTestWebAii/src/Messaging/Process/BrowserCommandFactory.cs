/*
 * Builds a BrowserCommand of the given type aimed at one element, with no information or action
 * type and an empty string; a null element gets the empty identifier.
 */
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Messaging.Process
{
    public static class BrowserCommandFactory
    {
        public static BrowserCommand Create(Element targetElement, BrowserCommandType type)
        {
            // Create the command.
            return new BrowserCommand(type, BrowserInformationType.None, BrowserActionType.None, "", ElementIdMessageFactory.Create(targetElement));
        }
    }
}
