/*
 * Drives a browser through a local WebDriver HTTP server and answers the framework's
 * BrowserCommand messages. StartSession launches the server on a free port, opens a session and
 * registers the first window with the Manager. After that, ProcessCommand first checks that the
 * current window is still valid and rebuilds a page-side array of visible frames. It then points
 * TargetDocument and TargetWindow at the requested frame and hands the command to an information
 * or action handler. Most handlers build a JavaScript snippet around those target expressions and
 * send it through ExecuteCommand, which sends one HTTP request at a time under a lock. A map from
 * client id to window handle lets each client's tab be switched to and closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Messaging.Process
{
    using ArtOfTest.Common;
    using BrowserSpecialized.MicrosoftEdge;
    using Core;
    using Enums;
    using Internal;
    using Win32.Native;

    /// <summary>
    /// Single process-wide instance, reached through Instance, that owns one WebDriver server and
    /// one session at a time; the session id, target expressions and window map are shared by every
    /// caller.
    /// </summary>
    internal class WebDriverCommandProcessor : IWebDriverCommandProcessor
    {
        /// <summary>
        /// Created and started in StartSession; IsConnected and every ExecuteCommand call depend on
        /// it, so no command may be sent before StartSession runs.
        /// </summary>
        WebDriverService _webDriverService;
        /// <summary>
        /// Set from the NewSession response and attached to every later EdgeCommand, which places
        /// all commands in that one browser session.
        /// </summary>
        SessionId _sessionId;
        /// <summary>
        /// Resolves a command name to the HTTP method and URL template that ExecuteCommand uses to
        /// build each request.
        /// </summary>
        private readonly EdgeCommandInfoRepository _commandRepository;
        /// <summary>
        /// Maps each client id given to the Manager to the WebDriver window handle of its tab.
        /// Entries are added in StartSession and ProcessSwitchTab, removed when a window closes,
        /// and used as the last fallback in ResetCurrentWindowHandle.
        /// </summary>
        private readonly Dictionary<string, string> _edgeWindowHandles;

        /// <summary>
        /// Passed to WebDriverService together with the server path and port when a session starts.
        /// </summary>
        static readonly Uri MICROSOFT_WEB_DRIVER_DOWNLOAD_URL = new Uri("http://go.microsoft.com/fwlink/?LinkId=619687");

        /// <summary>
        /// Runs before every command through BuildFrames and rebuilds a global array on window from
        /// scratch each time. It walks the frame tree depth first. A frame is added only when its
        /// element has a non-zero width and height, but it is still searched for child frames. Each
        /// frame stores frameIndexRaw, its index within its parent's frames collection. The array
        /// position, not frameIndexRaw, is the index that TargetFrameIndex refers to. The string is
        /// never passed to string.Format, so its braces stay single.
        /// </summary>
        private static readonly string BUILD_FRAMES_SCRIPT = "window.Telerik_Test_Studio_Frames = new Array();" +
               // Recursive function to build the Telerik_Test_Studio_Frames
               "function BuildFrames(parentWindow) {"                                           +
           /****/   "try {"                                                                                     +
           /****/       "if (parentWindow && parentWindow.frames && parentWindow.frames.length > 0) {"         +
           /****/           "var count = parentWindow.frames.length;"                                          +
           /****/           "for (var i = 0; i < count; ++i) {"                                                +

           /****/               "var frame = parentWindow.frames[i];"                                          +
           /****/                   "try {"                                                                    +
           /****/                       "var rect = frame.frameElement.getBoundingClientRect();"               +
           /****/                       "if (rect != null && rect.width > 0 && rect.height > 0) {"             +
           /****/                           "frame.frameIndexRaw = i;"                                         +
           /****/                           "Telerik_Test_Studio_Frames[Telerik_Test_Studio_Frames.length] = frame;" +
           /****/                       "}"                                                                    +
           // we need to assign the frame element to know its parent exists
           /****/                       "if (frame.frameElement) {"                                            +
           /****/                           "frame.frameElement.__webaii_parentWindow = parentWindow;"         +
           /****/                           "if (frame.frames.length > 0) {"                                   +
           /****/                               "BuildFrames(frame);"                                          +
           /****/                           "}"                                                                +
           /****/                       "}"                                                                    +
           /****/                   "}"                                                                        +
           /****/                   "catch(ex) {"                                                              +
           /****/                       "continue;"                                                            +
           /****/                   "}"                                                                        +
           /****/               "}"                                                                            +
           /****/           "}"                                                                                +
           /****/   "}"                                                                                        +
           /****/   "catch (err) {"                                                                            +
           /****/       "if (err.name != 'SecurityError' && err.message.indexOf('Permission denied') !== 0) {"        +
           /****/           "throw 'BuildFrames().Error:' + err;"                                              +
           /****/       "}"                                                                                    +
           /****/   "}"                                                                                        +
               "}"                                                                                              +

               "BuildFrames(window);";

        private static readonly string BUILD_FRAMES_INFO_SCRIPT = "var command = {{ markup:\"\", hasFrames:\"false\", framesInfo: \"\" }};" +

               "var markup;"                                                                            +
               "var framesInfo = \"\";"                                                                 +

                // get the markup
                "markup = {0}.URL;" +
                "markup += \"@@URL@@\";" +
                "markup += {0}.documentElement.outerHTML;" +
                "command[\"markup\"] = markup;" +
                // if there are frames
                "if (window.Telerik_Test_Studio_Frames && window.Telerik_Test_Studio_Frames.length > 0 && {1} == -1) {{" +
                    // let.net know there are frames
                    "command[\"hasFrames\"] = true;" +
                "}}" +

                "for (var i = 0; i < Telerik_Test_Studio_Frames.length; ++i) {{" +
                    // Frame Element
                    "var frameElement = Telerik_Test_Studio_Frames[i].frameElement;" +
                    "if (frameElement) {{" +
                        // Element Index.  We skip over failed frames, and need to store the correct index
                        "framesInfo += i;" +
                        "framesInfo += '-@-';" +
                        // Name
                        "framesInfo += frameElement.name;" +
                        "framesInfo += '-@-';" +
                        // ID
                        "framesInfo += frameElement.id;" +
                        "framesInfo += '-@-';" +
                        // source
                        "framesInfo += frameElement.src;" +
                        "framesInfo += '-@-';" +
                        // Rectangle
                        "var rect = (function(){{ {2} }})();" +
                        "framesInfo += rect.left + ',' + rect.top + ',' + rect.width + ',' + rect.height;" +
                        "framesInfo += '-@-';" +
                        "framesInfo += '-@-';" +
                        // Tag
                        "framesInfo += frameElement.tagName;" +
                        "framesInfo += '-@-';" +
                        "framesInfo += Telerik_Test_Studio_Frames[i].frameIndexRaw;" +
                        "framesInfo += '-@-';" +
                        // TestStudio Tag
                        "if (frameElement.hasAttribute(\"testStudioTag\")) {{" +
                        "framesInfo += frameElement.getAttribute(\"testStudioTag\");" +
                        "}}" +
                        "framesInfo += '**;**';" +
                    "}}" +
                    "else {{" +
                        "framesInfo += \"**;**\";" +
                    "}}" +
                "}}" +
               "command[\"framesInfo\"] = framesInfo;" +
               "return command;";

        /// <summary>
        /// Expects a variable named frameElement to already be in scope. It is used both as
        /// argument {2} of BUILD_FRAMES_INFO_SCRIPT and after the declaration in GetFrameRectangle.
        /// It is inserted as a format argument, never used as a format string, so its braces are
        /// single. Left and top are summed up the chain of parent frame elements, giving a position
        /// relative to the top-level viewport. For example, a frame at (10,20) inside a frame at
        /// (100,50) yields (110,70). Width and height are the frame's own size.
        /// </summary>
        private static readonly string GET_FRAME_RECTANGLE_SCRIPT = "var frameRect = frameElement.getBoundingClientRect();" +
                // iframe position relative to parent iframe
                   "var parentElement = frameElement.__webaii_parentWindow.frameElement;" +
                   "var left = frameRect.left;" +
                   "var top = frameRect.top;" +
                   "while (parentElement) {" +
                   "var parentRect = parentElement.getBoundingClientRect();" +
                   "left += parentRect.left;" +
                   "top += parentRect.top;" +
                   "parentElement = parentElement.__webaii_parentWindow.frameElement;" +
                   "}" +

                   "var calculatedRect = {left:   " +
                   "left,top:    " +
                   "top,width:  " +
                   "frameRect.width,height: " +
                   "frameRect.height};" +
                   "return calculatedRect;";

        /// <summary>
        /// Format template where {0} is TargetWindow; arguments[0] is evaluated in that window.
        /// Object results are turned into JSON text. If JSON.stringify fails because of a circular
        /// reference, toString() is used instead. Any other stringify error leaves the object
        /// unchanged.
        /// </summary>
        private static readonly string EXECUTE_JS_FUNCTION_SCRIPT = "var result = {0}.eval(arguments[0]);" +
            "if(typeof result == 'object') {{" +
            "try {{" +
                "result = JSON.stringify(result);" +
            "}}" +
            "catch(ex) {{" +
                "if(ex.toString().indexOf(\"Circular reference\") > -1) {{" +
                    "result = result.toString();" +
                "}}" +
            "}}" +
            "}}" +
            "return result;";

        /// <summary>
        /// {0} is TargetDocument and arguments[0] is the CSS selector. The first match is reported
        /// as its tag name plus its index among the document's elements with that tag. For example,
        /// the third DIV gives "DIV:2". No match returns an empty string. GetElement can later find
        /// the element again from this tag and index.
        /// </summary>
        private static readonly string QUERY_SELECTOR_SCRIPT = "let element = {0}.querySelector(arguments[0]);" +
                                                               "let indexedElement = '';" +
                                                               "if (element != null) {{" +
                                                               "let elementsByTagName = {0}.getElementsByTagName(element.tagName);" +
                                                               "for (let i = 0; i< elementsByTagName.length; i++) {{" +
                                                               "if (elementsByTagName[i] === element) {{" +
                                                               "indexedElement = element.tagName + ':' + i;" +
                                                               "break;" +
                                                               "}}" +
                                                               "}}" +
                                                               "}}" +
                                                               "return indexedElement";

        /// <summary>
        /// Same tag-and-index form for every match, returned as JSON array text such as
        /// ["LI:0","LI:3"]. No match gives "[]".
        /// </summary>
        private static readonly string QUERY_SELECTOR_ALL_SCRIPT = "let elementsFound = {0}.querySelectorAll(arguments[0]);" +
                                                                   "let result = [];" +
                                                                   "for (let i = 0; i<elementsFound.length; i++) {{" +
                                                                   "let elementsByTagName = {0}.getElementsByTagName(elementsFound[i].tagName);" +
                                                                   "for (let j = 0; j<elementsByTagName.length; j++) {{" +
                                                                   "if (elementsByTagName[j] === elementsFound[i]) {{" +
                                                                   "result.push(elementsFound[i].tagName + ':' + j);" +
                                                                   "break;" +
                                                                   "}}" +
                                                                   "}}" +
                                                                   "}}" +
                                                                   "return JSON.stringify(result)";
        /// <summary>
        /// Created eagerly on type initialization; the private constructor means this is the only
        /// instance.
        /// </summary>
        private static readonly WebDriverCommandProcessor _instance = new WebDriverCommandProcessor();

        private WebDriverCommandProcessor()
        {
            _commandRepository = new EdgeCommandInfoRepository();
            _edgeWindowHandles = new Dictionary<string, string>();
        }

        /// <summary>
        /// Guards ExecuteCommand so that only one HTTP request is in flight at a time. The lock
        /// covers single requests only. A ProcessCommand call sends several requests, and calls
        /// from different threads may interleave between them.
        /// </summary>
        private readonly object _commandLock = new object();

        public static WebDriverCommandProcessor Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Receives OnClientConnected notifications for the first window and for each new tab.
        /// </summary>
        internal Core.Manager CurrentManager { get; set; }
        /// <summary>
        /// A JavaScript expression for the document the current command targets. It is rebuilt by
        /// SetTargetDocument before every command and built into nearly every script.
        /// </summary>
        internal string TargetDocument { get; set; }
        /// <summary>
        /// The JavaScript expression for the target frame's window, used for eval, getComputedStyle
        /// and frame rectangles.
        /// </summary>
        internal string TargetWindow { get; set; }
        /// <summary>
        /// Taken from the NewSession response and reused in the connect parameters of every later
        /// tab.
        /// </summary>
        internal string BrowserVersion { get; set; }
        /// <summary>
        /// False before StartSession and after the service stops running.
        /// </summary>
        public bool IsConnected { get { return _webDriverService != null && _webDriverService.IsRunning; } }
        /// <summary>
        /// Entry point for every browser command. Target resolution always runs first, even for
        /// commands that ignore the target, because it also repairs an invalid current window and
        /// refreshes the frame array. A command type other than Info or Action returns null.
        /// </summary>
        public BrowserCommand ProcessCommand(BrowserCommand request)
        {
            SetTargetDocument(request);

            BrowserCommand commandResult = null;
            switch (request.CommandType)
            {
                case BrowserCommandType.Info:
                    commandResult = ProcessInformationCommands(request);
                    break;
                case BrowserCommandType.Action:
                    commandResult = ProcessActionCommands(request);
                    break;
            }

            return commandResult;
        }

        public void StartSession(string serverPath, Core.Manager manager)
        {
            // The server needs its own port, so one is chosen just before it starts.
            _webDriverService = new WebDriverService(serverPath, FindFreePort(), MICROSOFT_WEB_DRIVER_DOWNLOAD_URL);
            _webDriverService.Start();

            // NewSession must come first: _sessionId is null until this response is read, and
            // every later command carries it.
            Response response = ExecuteCommand(WebDriverCommand.NewSession, null);
            _sessionId = new SessionId(response.SessionId);
            // Takes the second entry of the returned capabilities dictionary, in its enumeration
            // order, as the browser version.
            BrowserVersion = ((Dictionary<string, object>)(response.Value))
                .ElementAt(1).Value.ToString();
            var newClientId = Guid.NewGuid().ToString();

            var connectionParams = new ClientConnectParams(newClientId, BrowserTypeTransport.MSEdgeWebDriver, BrowserVersion, IntPtr.Zero, false, false, false);
            // Records the starting window for this client so that later CloseWindow commands and
            // window recovery can find it.
            _edgeWindowHandles.Add(newClientId, GetCurrentWindowHandle());
            connectionParams.PageTitle = GetPageTitle();
            CurrentManager = manager;
            CurrentManager.OnClientConnected(connectionParams, new BrowserWebDriverRemoted(CurrentManager, connectionParams.ClientId, this));
        }

        /// <summary>
        /// Stops the server, then ends any remaining browser processes of that type by name. A
        /// failure to end them is written to the trace and not thrown, so shutdown always completes
        /// past this point.
        /// </summary>
        public void CloseWebDriver()
        {
            _webDriverService.Stop();

            var processName = BrowserConfigurationUtils.GetBrowserProcessNameByBrowserType(BrowserType.MicrosoftEdge);
            try
            {
                BrowserConfiguration.EndRunningProcesses(processName);
            }
            catch (Exception e)
            {
                TraceInfo.Framework.WriteException(e, "Unable to close browser '" + processName + "' instance");
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sends one WebDriver command and returns the parsed response. The repository supplies the
        /// HTTP method and URL, and EdgeCommand binds the session id and arguments. A non-success
        /// WebDriver status is returned, not thrown. Only transport failures throw, from
        /// CreateResponse.
        /// </summary>
        private Response ExecuteCommand(string cmd, Dictionary<string, object> args = null)
        {
            lock (_commandLock)
            {
                EdgeCommandInfo commandInfo = _commandRepository.GetEdgeCommandInfo(cmd);

                EdgeCommand command = new EdgeCommand(_sessionId, cmd, args);
                HttpWebRequest request = commandInfo.CreateWebRequest(_webDriverService.ServiceUrl, command);
                request.Accept = "application/json, image/png";
                request.KeepAlive = true;
                request.ServicePoint.ConnectionLimit = 2000;
                // 20000 ms; CreateResponse reports a timeout as 20 seconds, so the two values must
                // change together.
                request.Timeout = 20000;

                // Only POST commands carry a body: the command's parameters as JSON, encoded in
                // UTF-8.
                if (request.Method == "POST")
                {
                    string payload = command.ParametersAsJsonString;
                    byte[] data = Encoding.UTF8.GetBytes(payload);

                    request.ContentType = "application/json, image/png";
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(data, 0, data.Length);
                        requestStream.Close();
                    }
                }

                return CreateResponse(request);
            }
        }

        /// <summary>
        /// A WebException that still carries an HTTP response, such as an error status, is not
        /// fatal: that response is read and parsed like a normal one, so the WebDriver error
        /// reaches the caller in Response. Only a timeout, a missing response or a null response
        /// object throws WebDriverException.
        /// </summary>
        private Response CreateResponse(WebRequest request)
        {
            Response response = new Response();

            HttpWebResponse httpResponse = null;
            try
            {
                httpResponse = request.GetResponse() as HttpWebResponse;
            }
            catch (WebException ex)
            {
                httpResponse = ex.Response as HttpWebResponse;
                if (ex.Status == WebExceptionStatus.Timeout)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, "The HTTP request to the remote WebDriver server for URL {0} timed out after {1} seconds.", request.RequestUri.AbsoluteUri, 20);
                    throw new WebDriverException(message, ex);
                }

                if (ex.Response == null)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, "An exception with a null response was thrown sending an HTTP request to the remote WebDriver server for URL {0}. The status of the exception was {1}, and the message was: {2}", request.RequestUri.AbsoluteUri, ex.Status, ex.Message);
                    throw new WebDriverException(message, ex);
                }
            }

            if (httpResponse == null)
            {
                string message = "No response from server for url " + request.RequestUri.AbsoluteUri;
                throw new WebDriverException(message);
            }

            string responseString = GetTextOfWebResponse(httpResponse);
            // JSON bodies are parsed into status, session id and value. Any other content type
            // becomes a Response whose Value is the raw text.
            if (httpResponse.ContentType != null && httpResponse.ContentType.StartsWith("application/json", StringComparison.OrdinalIgnoreCase))
            {
                response = Response.FromJson(responseString);
            }
            else
            {
                response.Value = responseString;
            }

            // Line endings in string values are normalized in two steps. CRLF is first reduced to
            // LF so it is not doubled. Every LF then becomes Environment.NewLine. For example,
            // "a\r\nb" becomes "a\nb" and then "a" + NewLine + "b".
            if (response.Value is string)
            {
                response.Value = ((string)response.Value).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            }

            httpResponse.Close();
            return response;
        }

        /// <summary>
        /// Frame index -1 selects the top-level document and window. Any other index selects that
        /// entry of the frame array built by BUILD_FRAMES_SCRIPT. The array is rebuilt first, so
        /// that an index computed from the latest framesInfo points at the current frames.
        /// </summary>
        private void SetTargetDocument(BrowserCommand command)
        {
            SetCurrentWindowHandle();
            BuildFrames();
            TargetDocument = command.TargetFrameIndex == -1 ? "document" : string.Format("Telerik_Test_Studio_Frames[{0}].document", command.TargetFrameIndex);
            TargetWindow = command.TargetFrameIndex == -1 ? "window" : string.Format("Telerik_Test_Studio_Frames[{0}]", command.TargetFrameIndex);
        }

        /// <summary>
        /// A failed handle request returns null. A handle containing "Invalid" is also treated as a
        /// closed window. In both cases control moves to another window before the command runs.
        /// </summary>
        private void SetCurrentWindowHandle()
        {
            var currentHandle = GetCurrentWindowHandle();
            if (currentHandle == null || currentHandle.Contains("Invalid"))
            {
                ResetCurrentWindowHandle();
            }
        }

        private void BuildFrames()
        {
            ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", BUILD_FRAMES_SCRIPT},
                            {"args", new object[] {}}
                        });
        }

        /// <summary>
        /// Reads the whole body as UTF-8 text. If a NULL character appears, the text is cut at the
        /// first one, so "abc\0def" comes back as "abc".
        /// </summary>
        private string GetTextOfWebResponse(HttpWebResponse webResponse)
        {
            using (StreamReader from = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
            {
                string fromData = from.ReadToEnd();
                from.Close();
                // ChromeDriver seems to sometimes use embedded NULL characters in return values,
                // so truncate the returned string to the first NULL character, if any.

                if (fromData.IndexOf('\0') >= 0)
                {
                    fromData = fromData.Substring(0, fromData.IndexOf('\0'));
                }

                return fromData;
            }
        }

        /// <summary>
        /// Binding to port 0 lets the operating system pick an unused port. The socket is then
        /// closed so that the WebDriver server can bind that port number itself.
        /// </summary>
        private int FindFreePort()
        {
            int port = 0;
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Bind(new IPEndPoint(IPAddress.Any, 0));
                port = ((IPEndPoint)socket.LocalEndPoint).Port;
            }
            finally
            {
                socket.Close();
            }

            return port;
        }

        /// <summary>
        /// Converts the enum to the timeout name WebDriver expects and sends the wait time in
        /// milliseconds under "ms". An enum value not listed leaves the type as an empty string.
        /// </summary>
        private Response SetTimeout(EdgeTimeoutType timeoutType, int timeToWait)
        {
            string localTimeoutType = string.Empty;
            switch (timeoutType)
            {
                case EdgeTimeoutType.Implicit:
                    localTimeoutType = "implicit";
                    break;
                case EdgeTimeoutType.PageLoad:
                    localTimeoutType = "page load";
                    break;
                case EdgeTimeoutType.Script:
                    localTimeoutType = "script";
                    break;
            }

            Dictionary<string, object> args = new Dictionary<string, object>
                        {
                            {"type", localTimeoutType},
                            {"ms", timeToWait}
                        };

            return ExecuteCommand(WebDriverCommand.SetTimeout, args);
        }

        /// <summary>
        /// Finds an element by tag name and occurrence index in the target document. For example,
        /// tag input with occurrence 3 becomes "document.getElementsByTagName('input')[3]" when the
        /// top document is targeted. The first value of the returned dictionary is used as the
        /// element reference. FindExpression keeps the JavaScript expression, so later scripts can
        /// address the same element directly. Returns null when the script fails, and callers then
        /// mark the command as in error.
        /// </summary>
        private EdgeElement GetElement(BrowserCommand cmd)
        {
            EdgeElement element = null;

            var findElementExpression =
                $"{TargetDocument}.getElementsByTagName('{cmd.Target.TagName}')[{cmd.Target.OccurrenceIndex}]";

            Response response = ExecuteCommand(WebDriverCommand.ExecuteScript,
                                               new Dictionary<string, object>
                                               {
                                                   {"script", $"return {findElementExpression}"},
                                                   {"args", new object[] { }}
                                               });

            if (response.Status == WebDriverResult.Success)
            {
                element = new EdgeElement(((Dictionary<string, object>)response.Value).ElementAt(0).Value.ToString());
                element.FindExpression = findElementExpression;
            }

            return element;
        }

        /// <summary>
        /// Builds a System.Net.Cookie from a WebDriver cookie dictionary. The name is required; a
        /// missing "name" key makes the dictionary indexer throw. A missing path defaults to "/".
        /// Missing value and domain default to empty. A missing expiry leaves the default DateTime.
        /// Secure and httpOnly default to false, and must be text that bool.Parse accepts when
        /// present.
        /// </summary>
        private static Cookie CookieFromDictionary(Dictionary<string, object> rawCookie)
        {
            if (rawCookie == null)
            {
                throw new ArgumentNullException("rawCookie", "Dictionary cannot be null");
            }

            string cookieName = rawCookie["name"].ToString();
            string cookieValue = string.Empty;
            if (rawCookie.ContainsKey("value") && rawCookie["value"] != null)
            {
                cookieValue = rawCookie["value"].ToString();
            }

            string cookiePath = string.Empty;
            cookiePath = "/";
            if (rawCookie.ContainsKey("path") && rawCookie["path"] != null)
            {
                cookiePath = rawCookie["path"].ToString();
            }

            string cookieDomain = string.Empty;
            if (rawCookie.ContainsKey("domain") && rawCookie["domain"] != null)
            {
                cookieDomain = rawCookie["domain"].ToString();
            }

            DateTime cookieExpiry = new DateTime();

            if (rawCookie.ContainsKey("expiry") && rawCookie["expiry"] != null)
            {
                double rawExpiry = 0;
                // Expiry is read as seconds since the Unix epoch in UTC. A value too large for
                // DateTime raises ArgumentOutOfRangeException, and the expiry becomes
                // DateTime.MaxValue.
                if (double.TryParse(rawCookie["expiry"].ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out rawExpiry))
                {
                    try
                    {
                        DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        cookieExpiry = startTime.AddSeconds(rawExpiry);
                        cookieExpiry.ToLocalTime();
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        cookieExpiry = DateTime.MaxValue.ToLocalTime();
                    }
                }
            }

            bool cookieSecure = false;
            if (rawCookie.ContainsKey("secure") && rawCookie["secure"] != null)
            {
                cookieSecure = bool.Parse(rawCookie["secure"].ToString());
            }

            bool cookieHttpOnly = false;
            if (rawCookie.ContainsKey("httpOnly") && rawCookie["httpOnly"] != null)
            {
                cookieHttpOnly = bool.Parse(rawCookie["httpOnly"].ToString());
            }

            return new Cookie(cookieName, cookieValue, cookiePath, cookieDomain)
            {
                Expires = cookieExpiry,
                Secure = cookieSecure,
                HttpOnly = cookieHttpOnly,
            };
        }


        #region ProcessInformationCommands

        /// <summary>
        /// Runs one information query. Each handler writes its answer into the request's Response
        /// or Data, and the same object is returned. An information type not listed comes back
        /// unchanged.
        /// </summary>
        private BrowserCommand ProcessInformationCommands(BrowserCommand request)
        {
            switch (request.InformationType)
            {
                case BrowserInformationType.DocumentReadyState:
                    GetDocumentReadyState(request);
                    break;
                case BrowserInformationType.AllCookies:
                    var cookies = GetAllCookies();
                    request.Data = JsonConvert.SerializeObject(cookies);
                    break;
                case BrowserInformationType.DocumentInfo:
                    GetDocumentMarkup(request);
                    break;
                case BrowserInformationType.ElementRectangle:
                    GetElementRectangle(request);
                    break;
                case BrowserInformationType.ComputedStyle:
                    GetComputedStyle(request);
                    break;
                case BrowserInformationType.FrameRectangle:
                    GetFrameRectangle(request);
                    break;
                case BrowserInformationType.ElementByQueryCssSelector:
                    GetElementByCssQuerySelector(request);
                    break;
                case BrowserInformationType.ElementsByQueryCssSelectorAll:
                    GetElementsByCssQuerySelectorAll(request);
                    break;
                case BrowserInformationType.JsConsoleErrors:
                    GetJSConsoleErrors(request);
                    break;
            }

            return request;
        }

        /// <summary>
        /// The script reads errors the page has collected on window.TS_JS_Console_Errors and
        /// returns them as JSON. When nothing was collected it returns "{}".
        /// </summary>
        private const string JS_CONSOLE_ERRORS_SCRIPT = "let result = {}; if(typeof window.TS_JS_Console_Errors !== 'undefined') { result = window.TS_JS_Console_Errors;} return JSON.stringify(result)";

        /// <summary>
        /// The result text of the script becomes the response.
        /// </summary>
        private void GetJSConsoleErrors(BrowserCommand request)
        {
            var response = ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", JS_CONSOLE_ERRORS_SCRIPT},
                            {"args", new object[] {}}
                        });

            request.Response = response.Value.ToString();
        }

        /// <summary>
        /// The selector in Data is passed as arguments[0], so it is not written into the script
        /// text.
        /// </summary>
        private void GetElementsByCssQuerySelectorAll(BrowserCommand request)
        {
            var command = string.Format(QUERY_SELECTOR_ALL_SCRIPT, TargetDocument, request.Data);
            var response = ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", command},
                            {"args", new object[] {request.Data}}
                        });
            request.Response = response.Value.ToString();
        }

        private void GetElementByCssQuerySelector(BrowserCommand request)
        {
            var command = string.Format(QUERY_SELECTOR_SCRIPT, TargetDocument, request.Data);
            var response = ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", command},
                            {"args", new object[] {request.Data}}
                        });
            request.Response = response.Value.ToString();
        }

        /// <summary>
        /// Returns an empty list when the value is not an array. Any failure while converting
        /// entries, such as a cookie without a name, is wrapped in WebDriverException.
        /// </summary>
        private List<Cookie> GetAllCookies()
        {
            var result = ExecuteCommand(WebDriverCommand.GetAllCookies, new Dictionary<string, object>
                        {

                        }).Value;

            List<System.Net.Cookie> cookies = new List<System.Net.Cookie>();

            try
            {
                // will throw an exception if result is not of type object[]
                object[] rawCookies = result as object[];
                if (rawCookies != null)
                {
                    foreach (object x in rawCookies)
                    {
                        // will throw an exception if an elememnt of the array is not of type Dictionary<string, object>
                        Dictionary<string, object> rawCookie = x as Dictionary<string, object>;
                        if (x != null)
                        {
                            cookies.Add(CookieFromDictionary(rawCookie));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new WebDriverException("Unexpected problem getting cookies", ex);
            }


            return cookies;
        }

        /// <summary>
        /// Fills markup, HasFrames and FramesInfo from one script call. Any failure, including a
        /// missing key in the result, leaves the command's fields as they were.
        /// </summary>
        private void GetDocumentMarkup(BrowserCommand command)
        {
            string script = string.Format(BUILD_FRAMES_INFO_SCRIPT,
                TargetDocument, command.TargetFrameIndex,
               GET_FRAME_RECTANGLE_SCRIPT);

            try
            {
                Dictionary<string, object> jsonResult = ExecuteCommand(WebDriverCommand.ExecuteScript,
                                                 new Dictionary<string, object>
                                                     {
                                                         {"script", script},
                                                         {"args", new object[] {}}
                                                     }).Value as Dictionary<string, object>;

                command.Response = jsonResult["markup"].ToString();
                command.HasFrames = bool.Parse(jsonResult["hasFrames"].ToString());
                command.FramesInfo = jsonResult["framesInfo"].ToString();
            }
            catch
            {
                // Chance of getting "JavaScript error: 'Telerik_Test_Studio_Frames' is undefined"
                // This is due to race conditions when navigating to some documents
                // Getting markup is not critical when this error occurs, so we ignore it
            }
        }

        /// <summary>
        /// Reports the element's bounding box, relative to the viewport of its own document, as
        /// "left,top,width,height", for example "10,20,300,40".
        /// </summary>
        private void GetElementRectangle(BrowserCommand command)
        {
            var element = GetElement(command);
            if (element == null)
            {
                SetErrorResponse(command, null);
                return;
            }
            // See MDN documentation (e.g. at developer.mozilla.org) for Element.getBoundingClientRect
            var script = string.Format("return {0}.getBoundingClientRect();", element.FindExpression);
            // The rectangle comes back as a dictionary with left, top, width and height keys.
            Dictionary<string, object> jsonResult =
                (Dictionary<string, object>)ExecuteCommand(WebDriverCommand.ExecuteScript,
                                                           new Dictionary<string, object>
                                                               {
                                                                   {"script", script},
                                                                   {"args", new object[] { }}
                                                               }).Value;

            command.Response =
                jsonResult["left"] + "," +
                jsonResult["top"] + "," +
                jsonResult["width"] + "," +
                jsonResult["height"];
        }

        /// <summary>
        /// Data names a single style property, and only that value is returned. A name that is not
        /// a key of the computed-style dictionary makes the indexer throw. The style is computed
        /// through the target frame's window so that it matches the document the element lives in.
        /// </summary>
        private void GetComputedStyle(BrowserCommand command)
        {
            var element = GetElement(command);
            if (element == null)
            {
                SetErrorResponse(command, null);
                return;
            }
            var script = string.Format("var element = {0}; return {1}.getComputedStyle(element);", element.FindExpression,
                TargetWindow);
            Dictionary<string, object> jsonResult =
                (Dictionary<string, object>)ExecuteCommand(WebDriverCommand.ExecuteScript,
                                                           new Dictionary<string, object>
                                                               {
                                                                   {"script", script},
                                                                   {"args", new object[] { }}
                                                               }).Value;

            command.Response = jsonResult[command.Data].ToString();
        }

        /// <summary>
        /// Measures the target frame's own element in the top-level viewport, using the ancestor
        /// walk in GET_FRAME_RECTANGLE_SCRIPT. The result uses the same "left,top,width,height"
        /// form as element rectangles.
        /// </summary>
        private void GetFrameRectangle(BrowserCommand command)
        {
            var script = string.Format("var frameElement = {0}.frameElement; {1}",
                TargetWindow, GET_FRAME_RECTANGLE_SCRIPT);
            Dictionary<string, object> jsonResult =
                (Dictionary<string, object>)ExecuteCommand(WebDriverCommand.ExecuteScript,
                                                           new Dictionary<string, object>
                                                               {
                                                                   {"script", script},
                                                                   {"args", new object[] { }}
                                                               }).Value;

            command.Response =
                jsonResult["left"] + "," +
                jsonResult["top"] + "," +
                jsonResult["width"] + "," +
                jsonResult["height"];
        }

        /// <summary>
        /// Both 'interactive' and 'complete' count as ready, so callers can continue before
        /// sub-resources have finished loading. The response is the text of the returned boolean.
        /// </summary>
        private void GetDocumentReadyState(BrowserCommand request)
        {
            var script = "return " + TargetDocument + ".readyState === 'complete' || " +
                                     TargetDocument + ".readyState === 'interactive'";
            Response response = ExecuteCommand(WebDriverCommand.ExecuteScript,
                                               new Dictionary<string, object>
                                                   {
                                                       {"script", script},
                                                       {"args", new object[] { }}
                                                   });

            if (response.Status == WebDriverResult.UnexpectedAlertOpen)
            {
                //This will trigger a wait...
                request.Response = Boolean.TrueString;
                return;
            }

            request.Response = response.Value.ToString();
        }

        #endregion

        /// <summary>
        /// Runs one browser action. Actions this WebDriver path cannot perform throw
        /// NotSupportedException or NotImplementedException, and callers must handle these.
        /// Handlers report failure through InError and Response on the same request object, which
        /// is returned.
        /// </summary>
        private BrowserCommand ProcessActionCommands(BrowserCommand request)
        {
            switch (request.ActionType)
            {
                case BrowserActionType.PageRefresh:
                    ExecuteCommand(WebDriverCommand.Refresh);
                    break;
                case BrowserActionType.PageStop:
                    throw new NotImplementedException("Command is not implemented in MS WebDriver!");
                case BrowserActionType.HistoryBack:
                    ExecuteCommand(WebDriverCommand.GoBack);
                    break;
                case BrowserActionType.HistoryForward:
                    ExecuteCommand(WebDriverCommand.GoForward);
                    break;
                case BrowserActionType.History:
                    throw new NotSupportedException("Command is not supported by MS WebDriver!");
                case BrowserActionType.InvokeMethod:
                    ProcessInvokeJSFunction(request, false);
                    break;
                case BrowserActionType.InvokeScript:
                    ProcessInvokeJSFunction(request, true);
                    break;
                case BrowserActionType.InvokeEvent:
                    ProcessInvokeEvent(request);
                    break;
                case BrowserActionType.GetAttribute:
                    throw new NotSupportedException("Command is not supported by MS WebDriver!");
                case BrowserActionType.SetAttribute:
                    throw new NotSupportedException("Command is not supported by MS WebDriver!");
                case BrowserActionType.NavigateTo:
                    ProcessNavigateTo(request);
                    break;
                case BrowserActionType.ScrollBy:
                    ProcessScrollBy(request);
                    break;
                case BrowserActionType.ScrollToVisible:
                    ProcessScrollToVisible(request);
                    break;
                case BrowserActionType.Click:
                    ProcessClick(request);
                    break;
                case BrowserActionType.SetText:
                    ProcessSetText(request);
                    break;
                case BrowserActionType.SelectDropDown:
                    ProcessSelectDropDown(request);
                    break;
                case BrowserActionType.Check:
                    ProcessCheck(request);
                    break;
                case BrowserActionType.GetProperty:
                    throw new NotSupportedException("All calls to GetProperty should instead be using InvokeScript");
                case BrowserActionType.SetProperty:
                    throw new NotSupportedException("All calls to SetProperty should instead be using InvokeScript");
                case BrowserActionType.GetCookie:
                case BrowserActionType.KeyboardType:
                case BrowserActionType.KeyboardRelease:
                    throw new NotSupportedException("Command is not supported by MS WebDriver!");
                case BrowserActionType.SetCookie:
                    request.Response = ProcessSetCookie(request);
                    break;
                case BrowserActionType.ClearCookies:
                    ProcessClearCookies(request);
                    break;
                case BrowserActionType.SwitchTab:
                    ProcessSwitchTab(request);
                    break;
                case BrowserActionType.CloseWindow:
                    ProcessCloseWindowCommand(request);
                    break;
            }

            return request;
        }

        /// <summary>
        /// Only a known client id is acted on. If its window still exists, the driver switches to
        /// it when needed and closes it. The mapping is removed only after a successful close, and
        /// the driver then moves to a surviving window, or shuts down when none is left. If the
        /// window is already gone, only the mapping is dropped.
        /// </summary>
        private void ProcessCloseWindowCommand(BrowserCommand request)
        {
            if (!string.IsNullOrEmpty(request.ClientId) && _edgeWindowHandles.ContainsKey(request.ClientId))
            {
                var windowHandles = GetAllWindowHandles();
                if (windowHandles.Contains(_edgeWindowHandles[request.ClientId]))
                {
                    var currentHandle = GetCurrentWindowHandle();
                    if (currentHandle != _edgeWindowHandles[request.ClientId])
                    {
                        SwitchToWindowHandle(_edgeWindowHandles[request.ClientId]);
                    }

                    // A failed close keeps the mapping, so a later CloseWindow for the same client
                    // can try again.
                    if (!CloseCurrentWindow())
                        return;
                    _edgeWindowHandles.Remove(request.ClientId);
                    ResetCurrentWindowHandle();
                }
                else
                {
                    _edgeWindowHandles.Remove(request.ClientId);
                }
            }
        }

        /// <summary>
        /// Loads the URL in Data into the current window. Any failure in the response is ignored.
        /// </summary>
        private void ProcessNavigateTo(BrowserCommand command)
        {
            ExecuteCommand(WebDriverCommand.Get, new Dictionary<string, object>
                        {
                            {"url", command.Data}
                        });
        }

        /// <summary>
        /// Clicks by dispatching a synthetic MouseEvents click on the element found through
        /// GetElement.
        /// </summary>
        private void ProcessClick(BrowserCommand command)
        {
            EdgeElement element = GetElement(command);
            if (element == null)
            {
                SetErrorResponse(command, null);
                return;
            }
            //Had to add this due to buggy behavior in Click command in WebDriver atoms.js
            var script = string.Format("var clickEvent = {0}.createEvent('MouseEvents');" +
                          "clickEvent.initMouseEvent('click', true, true, clickEvent.abstractView, 1, 0, 0, 0, 0, false, false, false, false, 0, null);" +
                          "window.setTimeout(function () {{ {1}.dispatchEvent(clickEvent); }}, 0);",
                          TargetDocument, element.FindExpression);

            var response = ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", script},
                            {"args", new object[] {}}
                        });

            if (response.Status != WebDriverResult.Success)
            {
                SetErrorResponse(command, response);
            }
        }

        /// <summary>
        /// Data is lowercased to give a JavaScript boolean literal, so "True" becomes "true".
        /// Values other than true and false are written into the script as they are.
        /// </summary>
        private void ProcessCheck(BrowserCommand command)
        {
            EdgeElement element = GetElement(command);
            if (element == null)
            {
                SetErrorResponse(command, null);
                return;
            }
            var script = string.Format("{0}.checked = {1}", element.FindExpression, command.Data.ToLower());

            var response = ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", script},
                            {"args", new object[] {}}
                        });

            if (response.Status != WebDriverResult.Success)
            {
                SetErrorResponse(command, response);
            }
        }

        /// <summary>
        /// Data is a two-character prefix followed by the value. "I:3" selects index 3, "T:Red"
        /// selects the first option whose text is Red, and "V:r" selects the first option whose
        /// value is r. Data shorter than 2 characters, an unknown prefix, or "I:" followed by text
        /// that is not an integer throws ArgumentException. When no text or value matches, the
        /// selection stays as it was.
        /// </summary>
        private void ProcessSelectDropDown(BrowserCommand command)
        {
            if (string.IsNullOrEmpty(command.Data) || command.Data.Length < 2)
            {
                throw new ArgumentException(string.Format("Invalid data provided to select dropdown. Data='{0}'.", command.Data));
            }

            // possible prefixes
            // I: by index
            // T: by text
            // V: by value

            EdgeElement element = GetElement(command);
            if (element == null)
            {
                SetErrorResponse(command, null);
                return;
            }
            int index;
            // The part after the prefix goes to the script as arguments[0], so option text
            // containing quotes never has to be escaped into the script.
            string selectValue = command.Data.Substring(2);
            string script = string.Empty;

            if (command.Data.StartsWith("I:") && int.TryParse(selectValue, out index))
            {
                script = string.Format("{0}.selectedIndex = arguments[0]", element.FindExpression);
            }
            else if (command.Data.StartsWith("T:"))
            {
                script = string.Format("for (var i = 0; i < {0}.length; i++) {{" +
                    "if ({0}.options[i].text == arguments[0]) {{" +
                    "{0}.selectedIndex = i;" +
                    "break;" +
                    "}}" +
                    "}}", element.FindExpression);
            }
            else if (command.Data.StartsWith("V:"))
            {
                script = string.Format("for (var i = 0; i < {0}.length; i++) {{" +
                    "if ({0}.options[i].value == arguments[0]) {{" +
                    "{0}.selectedIndex = i;" +
                    "break;" +
                    "}}" +
                    "}}", element.FindExpression);
            }
            else
            {
                throw new ArgumentException(string.Format("Invalid data provided to select dropdown. Data='{0}'.", command.Data));
            }

            var response = ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", script},
                            {"args", new string[] {selectValue}}
                        });

            if (response.Status != WebDriverResult.Success)
            {
                SetErrorResponse(command, response);
            }
        }

        /// <summary>
        /// Data selects the alignment. "1" aligns the element with the top of the view. "2" centers
        /// it, frame by frame. "0", or anything else, aligns it with the bottom.
        /// </summary>
        private void ProcessScrollToVisible(BrowserCommand command)
        {
            EdgeElement element = GetElement(command);
            if (element == null)
            {
                SetErrorResponse(command, null);
                return;
            }

            string script = null;
            switch (command.Data)
            {
                case "0":
                default:
                    script = string.Format("{0}.scrollIntoView(false)", element.FindExpression);
                    break;
                case "1":
                    script = string.Format("{0}.scrollIntoView(true)", element.FindExpression);
                    break;
                case "2":
                    // call "scrollToCenter recursively since we might need to scroll up recursively within the parent frame
                    script = "function scrollElementToScreenCenter(target) { " +
                             "if (!target) return; " +

                             "try { " +
                             "var win = target.ownerDocument.defaultView; " +
                             "var clientRect = target.getBoundingClientRect(); " +
                             "var xScroll = clientRect.left - ((win.innerWidth - clientRect.width) / 2); " +
                             "var yScroll = clientRect.top - ((win.innerHeight - clientRect.height) / 2); " +
                             "win.scrollBy(xScroll, yScroll); " +
                             "scrollElementToScreenCenter(win.frameElement); " +
                             "} " +
                             "catch (ex) { " +
                                 // parent window access is restricted
                             "} " +
                             "}" +

                             "scrollElementToScreenCenter(" + element.FindExpression + ")";
                    break;
            }

            ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", script},
                            {"args", new object[] {}}
                        });
        }

        /// <summary>
        /// Data is "x;y", for example "0;250" to scroll down 250 pixels. Both parts must convert to
        /// integers, and a missing part makes the array access throw. Only the top-level window is
        /// scrolled, whatever frame is targeted.
        /// </summary>
        private void ProcessScrollBy(BrowserCommand command)
        {
            var parts = command.Data.Split(';');
            int xAmount = Convert.ToInt32(parts[0]);
            int yAmount = Convert.ToInt32(parts[1]);

            var script = string.Format("window.scrollBy({0},{1})", xAmount, yAmount);
            ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", script},
                            {"args", new object[] {}}
                        });
        }

        /// <summary>
        /// Assigns the value property directly, so no key events fire. Only elements whose tag name
        /// is exactly "input" or "textarea" (case-sensitive) get a script. For any other tag
        /// nothing is sent to the browser.
        /// </summary>
        private void ProcessSetText(BrowserCommand command)
        {
            EdgeElement element = GetElement(command);
            if (element == null)
            {
                SetErrorResponse(command, null);
                return;
            }
            Response response = new Response();
            if (command.Target.TagName.Equals("input") || command.Target.TagName.Equals("textarea"))
            {
                string script = string.Format("{0}.value = arguments[0];", element.FindExpression);

                response = ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", script},
                            {"args", new string[] {command.Data}}
                        });
            }

            if (response.Status != WebDriverResult.Success)
            {
                SetErrorResponse(command, response);
            }
        }

        /// <summary>
        /// InvokeScript (returnJson true) returns the eval result as JSON text. InvokeMethod uses
        /// EXECUTE_JS_FUNCTION_SCRIPT, which stringifies only object results and falls back to
        /// toString() for circular ones. Data is the code to evaluate, passed as arguments[0].
        /// </summary>
        private void ProcessInvokeJSFunction(BrowserCommand command, bool returnJson)
        {
            string script = string.Empty;
            if (returnJson)
            {
                script = string.Format("return JSON.stringify({0}.eval(arguments[0]));", TargetWindow);
            }
            else
            {
                script = string.Format(EXECUTE_JS_FUNCTION_SCRIPT, TargetWindow);
            }

            var response = ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", script},
                            {"args", new string[] {command.Data}}
                        });

            // The value is copied before the status check, so on failure an error message found by
            // SetErrorResponse replaces it; otherwise the value stays.
            command.Response = response.Value != null ? response.Value.ToString() : string.Empty;

            if (response.Status != WebDriverResult.Success)
            {
                SetErrorResponse(command, response);
            }
        }

        /// <summary>
        /// Always marks the command as failed. The response text is replaced only when the
        /// WebDriver value is a dictionary that has a "message" key. With a null response, which is
        /// what GetElement failures pass, only InError changes.
        /// </summary>
        private void SetErrorResponse(BrowserCommand command, Response response)
        {
            command.InError = true;
            if (response != null && response.Value != null)
            {
                Dictionary<string, object> error = response.Value as Dictionary<string, object>;
                if (error != null && error.ContainsKey("message"))
                {
                    command.Response = error["message"].ToString();
                }
            }
        }

        /// <summary>
        /// Data is the event name, then "--@@--", then event setup script. Data without the
        /// separator makes Substring throw. A leading "on" is removed, so "onclick--@@--..." gives
        /// "click". Names beginning with "key" use KeyboardEvent. Names beginning with "mouse",
        /// plus click and dblclick, use MouseEvents. Anything else, such as "change", uses
        /// HTMLEvents. Event names shorter than three characters make the prefix checks throw.
        /// </summary>
        private void ProcessInvokeEvent(BrowserCommand command)
        {
            int split = command.Data.IndexOf("--@@--");
            string eventType = command.Data.Substring(0, split);
            if (eventType.Substring(0, 2) == "on")
            {
                eventType = eventType.Substring(2);
            }
            string jsEvent = command.Data.Substring(split + "--@@--".Length);

            string eventObjectType = "HTMLEvents";
            if (eventType.Substring(0, 3) == "key")
            {
                eventObjectType = "KeyboardEvent";
            }
            else if ((eventType.Length >= 5 && eventType.Substring(0, 5) == "mouse") || eventType == "click" || eventType == "dblclick")
            {
                eventObjectType = "MouseEvents";
            }

            // The target document, setup script, event interface, event name, tag name and
            // occurrence index are passed to the shared invoke-event template in that order.
            string script = string.Format(ArtOfTest.WebAii.Javascript.JavascriptScripts.INVOKE_EVENT_SCRIPT,
                                            TargetDocument,
                                            jsEvent != null ? jsEvent : string.Empty,
                                            eventObjectType,
                                            eventType,
                                            command.Target.TagName,
                                            command.Target.OccurrenceIndex);

            ExecuteCommand(WebDriverCommand.ExecuteScript, new Dictionary<string, object>
                        {
                            {"script", script},
                            {"args", new object[] {}}
                        });
        }

        /// <summary>
        /// Data is cookie JSON. Every occurrence of "expirationDate" in the text, keys and values
        /// alike, is renamed "expiry", the name WebDriver uses. The result is "true" or "false" as
        /// text.
        /// </summary>
        private string ProcessSetCookie(BrowserCommand command)
        {
            var cookieJson = command.Data.Replace("expirationDate", "expiry");
            var cookie = JsonConvert.DeserializeObject(cookieJson);

            var response = ExecuteCommand(WebDriverCommand.AddCookie, new Dictionary<string, object>()
            {
                { "cookie", cookie }
            });

            if(response.Status != WebDriverResult.Success)
            {
                return "false";
            }

            return "true";
        }

        /// <summary>
        /// "allCookies" followed by a domain fragment deletes, one by one, each cookie whose Domain
        /// contains that fragment. An empty fragment matches every cookie. "singleCookie" followed
        /// by a name deletes that cookie. Any other Data deletes every cookie in one command.
        /// </summary>
        private void ProcessClearCookies(BrowserCommand command)
        {
            if (command.Data.StartsWith("allCookies"))
            {
                var domainName = command.Data.Substring("allCookies".Length);
                var cookies = GetAllCookies();
                foreach (var cookie in cookies)
                {
                    if (cookie.Domain.Contains(domainName))
                    {
                        ClearSingleCookie(cookie.Name);
                    }
                }
            }
            else if (command.Data.StartsWith("singleCookie"))
            {
                var cookieName = command.Data.Substring("singleCookie".Length);
                ClearSingleCookie(cookieName);
            }
            else
            {
                ExecuteCommand(WebDriverCommand.DeleteAllCookies);
            }
        }

        private void ClearSingleCookie(string cookieName)
        {
            ExecuteCommand(WebDriverCommand.DeleteCookie, new Dictionary<string, object>()
            {
                { "name", cookieName }
            });
        }

        /// <summary>
        /// Handles only "OpeningTab". The last handle in the list is taken as the new tab, the
        /// driver switches to it, and it is registered with the Manager under a new client id, as
        /// StartSession does. The page title is read after the switch, so it belongs to the new
        /// tab. Other Data values do nothing.
        /// </summary>
        private void ProcessSwitchTab(BrowserCommand command)
        {
            var allWindowHandles = GetAllWindowHandles();
            var currentHandle = GetCurrentWindowHandle();

            if (command.Data == "OpeningTab")
            {
                //Find the last window handle
                var handle = allWindowHandles.LastOrDefault();
                if (handle != null && handle != currentHandle)
                {
                    //Switch to the window, so we can power the new tab content in the appropriate browser instance
                    SwitchToWindowHandle(handle);
                }

                //Create a linking for the tab with a client id
                var newClientId = Guid.NewGuid().ToString();
                var connectionParams = new ClientConnectParams(newClientId, BrowserTypeTransport.MSEdgeWebDriver, BrowserVersion, IntPtr.Zero, false, false, false);
                _edgeWindowHandles.Add(newClientId, handle);
                connectionParams.PageTitle = GetPageTitle();
                CurrentManager.OnClientConnected(connectionParams, new BrowserWebDriverRemoted(CurrentManager, connectionParams.ClientId, this));
            }
        }

        /// <summary>
        /// A failed request gives an empty array, so callers simply find no windows.
        /// </summary>
        private string[] GetAllWindowHandles()
        {
            Response response = ExecuteCommand(WebDriverCommand.GetWindowHandles);
            if (response.Status != WebDriverResult.Success)
            {
                return new string[0];
            }
            
            return ((object[])response.Value).Select(x => x.ToString()).ToArray();
        }

        /// <summary>
        /// A failed request gives null, which SetCurrentWindowHandle treats as an invalid window.
        /// </summary>
        private string GetCurrentWindowHandle()
        {
            Response response = ExecuteCommand(WebDriverCommand.GetCurrentWindowHandle);
            if (response.Status != WebDriverResult.Success)
            {
                return null;
            }
            
            return response.Value.ToString();
        }

        private bool CloseCurrentWindow()
        {
            Response response = ExecuteCommand(WebDriverCommand.Close);
            return response.Status == WebDriverResult.Success;
        }

        private bool SwitchToWindowHandle(string windowHandle)
        {
            Response response = ExecuteCommand(WebDriverCommand.SwitchToWindow, new Dictionary<string, object>()
            {
                { "handle", windowHandle },
            });
            return response.Status == WebDriverResult.Success;
        }

        /// <summary>
        /// A failed request gives an empty title.
        /// </summary>
        private string GetPageTitle()
        {
            Response response = ExecuteCommand(WebDriverCommand.GetTitle);
            return response.Status == WebDriverResult.Success ? response.Value.ToString() : string.Empty;
        }

        /// <summary>
        /// Tries live handles from the last to the first, then the handles stored for clients, and
        /// stops at the first successful switch. When every switch fails, no usable window is left,
        /// so the WebDriver server is stopped and browser processes are ended.
        /// </summary>
        private void ResetCurrentWindowHandle()
        {
            string[] windowHandles = GetAllWindowHandles();

            for (int i = windowHandles.Length; i > 0; i--)
            {
                if (SwitchToWindowHandle(windowHandles[i-1]))
                {
                    return;
                }
            }

            // Any stops at the first switch that succeeds, so later stored handles are not tried.
            if (_edgeWindowHandles.Reverse().Any(handle => SwitchToWindowHandle(handle.Value)))
            {
                return;
            }

            CloseWebDriver();
        }
    }
}
