/*
 * Contract for driving a browser through WebDriver: start a session from a server path and a
 * manager, turn request commands into response commands, report whether it is connected, and
 * close.
 */
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Messaging.Process
{
    internal interface IWebDriverCommandProcessor
    {
        BrowserCommand ProcessCommand(BrowserCommand request);

        void StartSession(string serverPath, Manager manager);

        void CloseWebDriver();

        bool IsConnected { get; }
    }
}
