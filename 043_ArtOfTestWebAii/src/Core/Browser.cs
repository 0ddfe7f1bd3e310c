/*
 * Immutable event-argument types for browser client and session events: authorization requested
 * and completed, clients connecting and disconnecting, downloads starting and completing, file
 * choosers, JavaScript dialogs closing and new messages. Each constructor stores its arguments
 * without checks into get-only properties, so a null passed in comes back out as null, and nothing
 * can change after construction. Most of these types carry a ClientId, but the message and
 * session-connected types are keyed by SessionId instead.
 */
using System;
using System.Runtime.InteropServices;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Core
{
    internal class AuthorizationRequestedEventArgs : EventArgs
    {
        public AuthorizationRequestedEventArgs(string clientId, string url)
        {
            ClientId = clientId;
            Url = url;
        }

        /// <summary>
        /// ClientId and Url are read-only auto-properties, so they can only be set in the
        /// constructor above.
        /// </summary>
        public string ClientId { get; }
        public string Url { get; }
    }

    internal class ClientConnectedEventArgs : EventArgs
    {
        public ClientConnectedEventArgs(string url, ClientConnectParams clientParams)
        {
            Url = url;
            Params = clientParams;
        }

        public String Url { get; }
        public ClientConnectParams Params { get; }
    }

    internal class ClientDisconnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the same BrowserTypeTransport and WindowId pair as SessionConnectedEventArgs,
        /// along with the client id and url.
        /// </summary>
        public ClientDisconnectedEventArgs(string clientId, BrowserTypeTransport browserTypeTransport, string url, int windowId)
        {
            ClientId = clientId;
            BrowserTypeTransport = browserTypeTransport;
            Url = url;
            WindowId = windowId;
        }

        public string ClientId { get; }
        public BrowserTypeTransport BrowserTypeTransport { get; }
        public string Url { get; }
        public int WindowId { get; }
    }

    internal class DownloadStartingEventArgs : EventArgs
    {
        public DownloadStartingEventArgs(string clientId, string guid, string suggestedFilename, string url)
        {
            ClientId = clientId;
            Guid = guid;
            SuggestedFilename = suggestedFilename;
            Url = url;
        }
        /// <summary>
        /// Inside these classes the simple name Guid refers to this string property, so the
        /// System.Guid type would need its full name here.
        /// </summary>
        public string ClientId { get; }
        public string Guid { get; }
        public string SuggestedFilename { get; }
        public string Url { get; }
    }

    internal class FileChooserEventArgs : EventArgs
    {
        public FileChooserEventArgs(string clientId, bool isMultiple)
        {
            // Only the flag and the client id are stored; this type holds no file list.
            ClientId = clientId;
            IsMultiple = isMultiple;
        }

        public string ClientId { get; }
        public bool IsMultiple { get; }
    }

    internal class DownloadCompletedEventArgs : EventArgs
    {
        public DownloadCompletedEventArgs(string clientId, string guid)
        {
            ClientId = clientId;
            Guid = guid;
        }

        public string ClientId { get; }
        public string Guid { get; }
    }

    internal class NewMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Keyed by SessionId rather than ClientId, and the message text is stored as given,
        /// without parsing.
        /// </summary>
        public NewMessageEventArgs(string sessionId, string message)
        {
            SessionId = sessionId;
            Message = message;
        }

        public String SessionId { get; }
        public string Message { get; }
    }

    internal class JSDialogClosedEventArgs : EventArgs
    {
        public JSDialogClosedEventArgs(string clientId, bool result, string userInput, CDPDialogType dialogType)
        {
            // Result and UserInput are stored independently, and nothing here ties UserInput to a
            // particular DialogType or Result.
            ClientId = clientId;
            Result = result;
            UserInput = userInput;
            DialogType = dialogType;
        }
        public string ClientId { get; }
        public bool Result { get; }
        public string UserInput { get; }
        public CDPDialogType DialogType { get; }
    }

    internal class AuthorizationCompletedEventArgs : EventArgs
    {
        public AuthorizationCompletedEventArgs(string clientId)
        {
            // Unlike AuthorizationRequestedEventArgs, no url is carried, only the client id.
            ClientId = clientId;
        }

        public string ClientId { get; }
    }

    internal class SessionConnectedEventArgs : EventArgs
    {
        public SessionConnectedEventArgs(string sessionId, BrowserTypeTransport browserTypeTransport, int windowId)
        {
            SessionId = sessionId;
            BrowserTypeTransport = browserTypeTransport;
            WindowId = windowId;
        }
        public string SessionId { get; }
        public BrowserTypeTransport BrowserTypeTransport { get; }
        public int WindowId { get; }
    }
}
