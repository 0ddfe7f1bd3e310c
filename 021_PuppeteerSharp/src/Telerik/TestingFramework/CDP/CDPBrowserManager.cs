/*
 * Keeps one shared browser session per browser type and routes host commands to it by session id.
 * Launch opens a blank tab in an existing session for the type, or creates a new one and parks it
 * in a pending map until its Created event moves it into the maps keyed by type and by session id.
 * Close and SendMessage look sessions up by id. A session's Closed event unhooks the handlers,
 * removes the session from all three maps and raises SessionClosed.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Hosts.Common;

namespace Telerik.TestingFramework.CDP
{
   internal class CDPBrowserManager : IBrowserManager
   {
      /// <summary>
      /// Holds a session between its construction and its Created event; TryAdd on this map decides
      /// which concurrent launch creates the browser.
      /// </summary>
      private readonly ConcurrentDictionary<BrowserType, BrowserSession> pendingSessions;
      private readonly ConcurrentDictionary<string, BrowserSession> browserSessionsPerSessionId;
      private readonly ConcurrentDictionary<BrowserType, BrowserSession> browserSessionsPerBrowserType;

      public CDPBrowserManager()
      {
         this.browserSessionsPerSessionId = new ConcurrentDictionary<string, BrowserSession>();
         this.browserSessionsPerBrowserType = new ConcurrentDictionary<BrowserType, BrowserSession>();
         this.pendingSessions = new ConcurrentDictionary<BrowserType, BrowserSession>();
      }

      public event EventHandler<string> SessionClosed;

      public event EventHandler<NewMessageEventArgs> NewMessage;

      public void Launch(ILauncherOptions options)
      {
         // Runs the async launch on a thread-pool thread and blocks until it finishes, giving
         // callers a synchronous API.
         Task.Run(async () =>
         {
            await LaunchAsync(options).ConfigureAwait(false);
         }).ConfigureAwait(false).GetAwaiter().GetResult();
      }

      public void Close(string sessionId)
      {
         var session = GetSession(sessionId);
         CloseSession(session);
      }

      public void SendMessage(string sessionId, string message)
      {
         var session = GetSession(sessionId);
         // The send is started but not awaited, so this returns before the message goes out; an
         // unknown session id makes it a no-op.
         session?.SendMessageAsync(message).ConfigureAwait(false);
      }

      private async Task LaunchAsync(ILauncherOptions options)
      {
         var browserType = (BrowserType)options.BrowserType;
         if (browserSessionsPerBrowserType.TryGetValue(browserType, out var session))
         {
            await session.OpenNewTabAsync("about:blank").ConfigureAwait(false);
         } 
         else
         {
            session = new BrowserSession(browserType);
            // Losing this race means another launch for the same type is already creating a
            // session, so this call reuses that session to open a tab.
            if (pendingSessions.TryAdd(browserType, session))
            {
               session.Created += BrowserSessionCreated;
               session.Closed += BrowserSessionClosed;
               session.NewMessage += SendMessageToHost;
               await session.Create(options).ConfigureAwait(false);
            }
            else
            {
               // Checks the pending map, then the live map. Only if neither holds a session does
               // it wait a second and retry the live map.
               if (!pendingSessions.TryGetValue(browserType, out session) && 
                   !browserSessionsPerBrowserType.TryGetValue(browserType, out session))
               {
                  await Task.Delay(1000).ConfigureAwait(false); // Wait a bit as the session can be still in the process of initialization
                  browserSessionsPerBrowserType.TryGetValue(browserType, out session);
               }
               
               await session.OpenNewTabAsync("about:blank").ConfigureAwait(false);
            }
         }
      }

      private void SendMessageToHost(object sender, NewMessageEventArgs e)
      {
          NewMessage?.Invoke(this, e);
      }

      private BrowserSession GetSession(string sessionId)
      {
         this.browserSessionsPerSessionId.TryGetValue(sessionId, out var session);
         return session;
      }

      private void BrowserSessionCreated(object sender, string sessionId)
      {
         var session = (BrowserSession)sender;

         // Only a session still pending is promoted; any other session is closed instead of
         // registered.
         if (this.pendingSessions.TryRemove(session.BrowserType, out BrowserSession removedSession))
         {
            this.browserSessionsPerSessionId.TryAdd(sessionId, session);
            this.browserSessionsPerBrowserType.TryAdd(session.BrowserType, session);
         } 
         else
         {
            CloseSession(session);
            TraceInfo.Error.WriteLine("BrowserSessionCreated called for BrowserSession that is not in the pendingSessions.");
         }
      }

      private void CloseSession(BrowserSession session)
      {
         // Blocks until the close completes; a null session from an unknown id is ignored.
         Task.Run(async () =>
         {
            if (session != null)
            {
               await session.CloseAsync().ConfigureAwait(false);
            }
         }).ConfigureAwait(false).GetAwaiter().GetResult();
      }

      private void BrowserSessionClosed(object sender, string sessionId)
      {
         var session = (BrowserSession)sender;
         // Unsubscribing stops the closed session's events from reaching this manager.
         session.Created -= BrowserSessionCreated;
         session.Closed -= BrowserSessionClosed;
         session.NewMessage -= SendMessageToHost;

         this.pendingSessions.TryRemove(session.BrowserType, out var s);
         this.browserSessionsPerBrowserType.TryRemove(session.BrowserType, out var removedSession);
         this.browserSessionsPerSessionId.TryRemove(sessionId, out var removedSession2);
         // The session object, not the manager, is passed as sender.
         SessionClosed?.Invoke(session, sessionId);
      }
   }
}
