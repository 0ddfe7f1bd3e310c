/*
 * Contract for launching a browser host and exchanging string commands and messages with its
 * sessions, which are addressed by session id.
 */
using System;
using Telerik.TestingFramework.Hosts.Common;

namespace ArtOfTest.WebAii.Core
{
    internal interface IBrowserManager
    {
        void Launch(ILauncherOptions options);

        event EventHandler<string> SessionClosed;

        event EventHandler<NewMessageEventArgs> NewMessage;

        void SendMessage(string sessionId, string command);
        void Close(string sessionId);
    }
}
