using System;
using System.Collections.Generic;
using System.Text;
using ArtOfTest.WebAii.Core;
using System.Drawing;
using ArtOfTest.Common;
using System.Globalization;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Messaging;
using System.Collections;
using System.Runtime.Serialization.Json;
using ArtOfTest.WebAii.Silverlight.UI;
using Point = System.Drawing.Point;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Proxy which handles communication between C# and Silverlight
    /// </summary>
    public class SilverlightProxy : ICommunicationProxy
    {
        #region Data members

        IApplication _app;
        // Sends a command to the agent and returns its answer: through the owner browser for a
        // plug-in, through the window's pipe for a WPF window.
        Func<BrowserCommand, BrowserCommand> _execute;
        // The element that hosts the agent (the plug-in), or null when the channel is the agent's own.
        Func<ElementIdMessage> _target;

        #endregion

        object ObjectFromString(string objAsString, bool isAutomationPeer, Type objType)
        {
            object obj = null;
            if (objAsString == null)
            {
                obj = null;
            }
            else if (isAutomationPeer)
            {
                // Lists of peers are returned as deserialized, without the IAutomationPeer cast
                // used for single peers.
                if (objType.Name.Equals("List`1", StringComparison.Ordinal))
                {
                    return ObjectSerializer.Deserialize(objType, objAsString);
                }

                // Must be automation type.
                obj = (IAutomationPeer)ObjectSerializer.Deserialize(objType, objAsString);
            }
            else if (objType.IsEnum)
            {
                // Must be enum
                obj = Enum.Parse(objType, objAsString);
            }
            else if (objType == typeof(bool?))
            {
                // The helper sends the literal text "null" for empty nullable values; any other
                // text must parse or this throws.
                if (objAsString.Equals("null", StringComparison.OrdinalIgnoreCase))
                {
                    obj = null;
                }
                else
                {
                    obj = Boolean.Parse(objAsString);
                }
            }
            else if (objType == typeof(int?))
            {
                if (objAsString.Equals("null", StringComparison.OrdinalIgnoreCase))
                {
                    obj = null;
                }
                else
                {
                    obj = int.Parse(objAsString);
                }
            }
            else if (objType == typeof(DateTime?))
            {
                if (objAsString.Equals("null", StringComparison.OrdinalIgnoreCase))
                {
                    obj = null;
                }
                else
                {
                    // Parsed with the current culture, so the date text must match this machine's
                    // format.
                    obj = DateTime.Parse(objAsString);
                }
            }
            else
            {
                // Uses the current culture, so numbers with decimals depend on the local
                // separator.
                obj = Convert.ChangeType(objAsString, objType);
            }

            return obj;
        }

        /// <summary>
        /// Default Ctor
        /// </summary>
        public SilverlightProxy(SilverlightApp hostApp)
        {
            _app = hostApp;
            // The browser is captured once; every command of this proxy goes through it.
            Core.Browser ownerBrowser = hostApp.Plugin.OwnerBrowser;
            _execute = command => ownerBrowser.ExecuteCommand(command, false, false);
            _target = () => ElementIdMessageFactory.Create(hostApp.Plugin.BaseElement);
        }

        /// <summary>
        /// A proxy for an application whose agent answers on its own channel (a WPF window).
        /// </summary>
        internal SilverlightProxy(IApplication hostApp, Func<BrowserCommand, BrowserCommand> execute)
        {
            _app = hostApp;
            _execute = execute;
            _target = () => null;
        }

        /// <summary>
        /// Handles making calls to get the rectangle.
        /// </summary>
        /// <param name="peer"></param>
        /// <returns></returns>
        public object GetRectangle(IAutomationPeer peer)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.GetRectangle, peer);
            // The response is "x;y;width;height" in invariant culture, e.g. "10.5;20;100;30" gives
            // a rectangle at 10.5,20 of size 100x30; fewer than four tokens throws.
            string[] tokens = ExecuteSLCommand(cmd).Out.Split(';');
            return new RectangleF(float.Parse(tokens[0], CultureInfo.InvariantCulture),
                                  float.Parse(tokens[1], CultureInfo.InvariantCulture),
                                  float.Parse(tokens[2], CultureInfo.InvariantCulture),
                                  float.Parse(tokens[3], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the bounding rectangle of a Silverlight element, skipping the automatic re-synchronization of the visual tree.
        /// </summary>
        /// <param name="peer">The element contained in the visual tree</param>
        /// <param name="maxUiBlockingTime">The max blocking time just for the sync (use to force not using the default proxy timeout setting)</param>
        /// <returns></returns>
        public object GetRectangle(IAutomationPeer peer, int maxUiBlockingTime)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.GetRectangleTimeout, peer);
            // Formatted with the current culture; as an int it has no separators to differ.
            cmd.Value = maxUiBlockingTime.ToString();
            string[] tokens = ExecuteSLCommand(cmd).Out.Split(';');
            return new RectangleF(float.Parse(tokens[0], CultureInfo.InvariantCulture),
                                  float.Parse(tokens[1], CultureInfo.InvariantCulture),
                                  float.Parse(tokens[2], CultureInfo.InvariantCulture),
                                  float.Parse(tokens[3], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gets the rectangle of peer relative to another peer's rect.
        /// </summary>
        /// <param name="peer"></param>
        /// <param name="relativeTo"></param>
        /// <returns></returns>
        public object GetRectangle(IAutomationPeer peer, IAutomationPeer relativeTo)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.GetRectangle, peer);
            // relativeTo must not be null; its reference is resolved by CreateCommand along with
            // the main one.
            cmd.Reference2 = relativeTo.Reference;
            string[] tokens = ExecuteSLCommand(cmd).Out.Split(';');
            return new RectangleF(float.Parse(tokens[0], CultureInfo.InvariantCulture),
                                  float.Parse(tokens[1], CultureInfo.InvariantCulture),
                                  float.Parse(tokens[2], CultureInfo.InvariantCulture),
                                  float.Parse(tokens[3], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Handles making calls to set Silverlight properties
        /// </summary>
        /// <param name="property"></param>
        /// <param name="peer"></param>
        /// <param name="value"></param>
        public void SetProperty(AutomationProperty property, IAutomationPeer peer, object value)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.PropSet, peer);
            cmd.Property = property;
            if (property.IsAutomationPeer())
            {
                // A peer-typed property takes a peer value; any other type in value makes this
                // cast throw.
                cmd.Value = ((IAutomationPeer)value).Serialize();
            }
            else if (value == null)
            {
                // Null is sent as the text "null", matching what ObjectFromString reads back.
                cmd.Value = "null";
            }
            else
            {
                cmd.Value = value.ToString();
            }

            ExecuteSLCommand(cmd);
        }

        /// <summary>
        /// Gets the propery value of a Silverlight peer
        /// </summary>
        /// <param name="property"></param>
        /// <param name="peer"></param>
        /// <returns></returns>
        public object GetProperty(AutomationProperty property, IAutomationPeer peer)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.PropGet, peer);
            cmd.Property = property;
            SilverlightResponse response = ExecuteSLCommand(cmd);
            object obj = ObjectFromString(response.Out, property.IsAutomationPeer(), property.Type);
            if (obj == null)
            {
                return null;
            }
            else if (obj is IAutomationPeer)
            {
                (obj as IAutomationPeer).Reference = peer.Reference.Clone();
                (obj as IAutomationPeer).Reference.AppendProperty(property);
            }
            else if (obj.GetType().Name.Equals("List`1", StringComparison.Ordinal) && typeof(IAutomationPeer).IsAssignableFrom(obj.GetType().GetGenericArguments()[0]))
            {
                IList list = obj as IList;
                for (int i = 0; i < list.Count; i++)
                {
                    IAutomationPeer automationPeer = list[i] as IAutomationPeer;
                    automationPeer.Reference = peer.Reference.Clone();
                    AutomationProperty list_prop = property.Clone();
                    list_prop.Index = i;
                    automationPeer.Reference.AppendProperty(list_prop);
                }
            }
            return obj;
        }

        /// <summary>
        /// Invokes an instance method of the Silverlight peer
        /// </summary>
        /// <param name="method"></param>
        /// <param name="peer"></param>
        public object InvokeMethod(AutomationMethod method, IAutomationPeer peer)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.Invoke, peer);
            cmd.Method = method;
            SilverlightResponse response = ExecuteSLCommand(cmd);
            return ObjectFromString(response.Out, method.ReturnsAutomationPeer(), method.ReturnType);
        }

        /// <summary>
        /// Gets the Silverlight visual tree
        /// </summary>
        /// <param name="startAt">A root control that is used to base the tree creation</param>
        /// <returns></returns>
        public string GetVisualTree(string startAt)
        {
            // startAt is not sent; the tree is built from the app's root.
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.VisualTree, null);
            return ExecuteSLCommand(cmd).Out;
        }

        /// <summary>
        /// Handles making calls to get the visual tree from Silverlight
        /// </summary>
        /// <param name="startAt">A root control that is used to base the tree creation</param>
        /// <param name="hash">The hash of the current tree, if you pass this and the silverlight tree hasn't changed, 
        /// silverlight won't return the tree data</param>
        /// <returns></returns>
        public string GetVisualTree(string startAt, string hash)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.VisualTree, null);
            cmd.Value = hash;
            return ExecuteSLCommand(cmd).Out;
        }

        /// <summary>
        /// Gets the Silverlight visual tree
        /// </summary>
        /// <param name="root">A root control that is used to base the tree creation</param>
        /// <returns></returns>
        public string GetVisualTree(IAutomationPeer root)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.VisualTree, root);
            return ExecuteSLCommand(cmd).Out;
        }

        /// <summary>
        /// Handles making calls to get the visual tree from Silverlight
        /// </summary>
        /// <param name="root">A root control that is used to base the tree creation</param>
        /// <param name="hash">The hash of the current tree, if you pass this and the silverlight tree hasn't changed, 
        /// silverlight won't return the tree data</param>
        /// <returns></returns>
        public string GetVisualTree(IAutomationPeer root, string hash)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.VisualTree, root);
            cmd.Value = hash;
            return ExecuteSLCommand(cmd).Out;
        }

        /// <summary>
        /// Gets every root visual tree
        /// </summary>
        /// <returns></returns>
        public string GetAllVisualTrees()
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.RefreshAllVisualTrees, null);
            return ExecuteSLCommand(cmd).Out;
        }

        /// <summary>
        /// Has the agent load every assembly in the given folder (custom control types).
        /// </summary>
        public void LoadAssembliesFromFolder(string folder)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.LoadAssembliesFromFolder, null);
            cmd.Value = folder;
            ExecuteSLCommand(cmd);
        }

        /// <summary>
        /// Publishes the discovered known control types from C# to Silverlight.
        /// Once told, Silverlight can try and map to those objects when creating
        /// the tree.
        /// </summary>
        public void PublishKnownControlTypes(List<string> knownTypes)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.PublishKnownControls, null);
            StringBuilder sb = new StringBuilder();

            foreach (string kn in knownTypes)
            {
                sb.Append(kn);
                // Every type, the last included, ends with ';', e.g. "A;B;".
                sb.Append(";");
            }

            cmd.Value = sb.ToString();
            ExecuteSLCommand(cmd);
        }

        /// <summary>
        /// Returns the front most peer
        /// </summary>
        /// <param name="p">Position to search for highest peer</param>
        /// <returns></returns>
        public IList<FrameworkElement> HitTest(Point p)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.HitTest, null);
            // Values are "x;y;flag" in invariant culture; true asks for the full list of uids,
            // HitTestLight sends false.
            cmd.Value = p.X.ToString(CultureInfo.InvariantCulture) + ";" +
                        p.Y.ToString(CultureInfo.InvariantCulture) + ";" +
                        (true).ToString(CultureInfo.InvariantCulture);
            SilverlightResponse response = ExecuteSLCommand(cmd);
            List<string> uids = (List<string>)ObjectSerializer.Deserialize(typeof(List<string>), response.Out);
            // The tree is refreshed before the uid lookups so elements the helper just reported
            // can be found.
            _app.VisualTree.Refresh();
            List<FrameworkElement> elements = new List<FrameworkElement>();

            foreach (string uid in uids)
            {
                // Each uid is resolved against the local tree; the order of uids is kept in the
                // result.
                elements.Add(_app.Find.ByExpression(new XamlFindExpression("Uid=" + uid), true));
            }

            return elements;
        }

        /// <summary>
        /// Calls element's BringIntoViewMethod and blocks until callback is received.
        /// </summary>
        /// <param name="peer"></param>
        public void ScrollToVisible(IAutomationPeer peer)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.ScrollToVisible, peer);
            ExecuteSLCommand(cmd);
        }

        internal string HitTestLight(int x, int y)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.HitTest, null);
            cmd.Value = x.ToString(CultureInfo.InvariantCulture) + ";" +
                        y.ToString(CultureInfo.InvariantCulture) + ";" +
                        false.ToString(CultureInfo.InvariantCulture);
            return ExecuteSLCommand(cmd).Out;
        }

        internal string GetFocusedElementUid()
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.GetFocusedElementUid, null);
            return ExecuteSLCommand(cmd).Out;
        }

        /// <summary>
        /// Draw red box around visual element.
        /// </summary>
        /// <param name="peer"></param>
        /// <param name="clear"></param>
        public void Highlight(IAutomationPeer peer, bool clear)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.Highlight, peer);
            cmd.Value = clear.ToString();
            ExecuteSLCommand(cmd);
        }

        /// <summary>
        /// Gets the server HashCode.
        /// </summary>
        /// <param name="peer"></param>
        /// <returns></returns>
        public int GetPeerHashCode(IAutomationPeer peer)
        {
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.GetHashCode, peer);
            // The helper's hash code parsed as-is; non-numeric output throws.
            return int.Parse(ExecuteSLCommand(cmd).Out);
        }

        /// <summary>
        /// Owner Silverlight Application
        /// </summary>
        public IApplication Application
        {
            get
            {
                return _app;
            }
        }

        /// <summary>
        /// Gets a dictionary of all properties and values on the specified Automation Peer.
        /// </summary>
        /// <param name="peer">Peer whose properties to get</param>
        /// <returns>Dictionary of all properties and values on the specified Automation Peer</returns>
        public Dictionary<string, string> GetProperties(IAutomationPeer peer)
        {
            Dictionary<string, string> props = new Dictionary<string, string>();
            SilverlightCommand cmd = new SilverlightCommand(SilverlightCommandType.GetPropList, peer);
            SilverlightResponse response = ExecuteSLCommand(cmd);
            // The outer characters (e.g. braces) are cut off before splitting; an output shorter
            // than two characters throws.
            string[] propList = response.Out.Substring(1, response.Out.Length - 2).Split(';');

            for (int i = 0; i < propList.Length; i++)
            {
                propList[i] = propList[i].Trim();
            }

            foreach (var element in propList)
            {
                // Only the text before the first ':' is the name and the rest is the value. A
                // repeated name makes Add throw.
                var propValue = element.Split(new[] { ':' }, 2);
                props.Add(propValue[0].Trim(), propValue[1].Trim());
            }

            return props;
        }

        /// <summary>
        /// Retrieve all the text on Silverlight element including its children.
        /// </summary>
        /// <param name="targetRef">Peer to recursively get text from</param>
        /// <returns></returns>
        public string GetTextRecursive(AutomationReference targetRef)
        {
            var cmd = new SilverlightCommand(SilverlightCommandType.GetTextRecursive, null);
            cmd.Reference = targetRef;
            return ExecuteSLCommand(cmd).Out;
        }

        /// <summary>
        /// Return visibility information about peer.
        /// </summary>
        /// <param name="peer"></param>
        /// <returns></returns>
        public Visibility GetVisibility(IAutomationPeer peer)
        {
            var cmd = new SilverlightCommand(SilverlightCommandType.GetVisibility, peer);
            SilverlightResponse response = ExecuteSLCommand(cmd);
            return (Visibility)Enum.Parse(typeof(Visibility), response.Out);
        }

        /// <summary>
        /// Gets the virtualized viewport offset. This value represents the index of the first virtual item in the panel viewport.
        /// </summary>
        /// <param name="virtualizingPanel">Peer to evaluate</param>
        /// <returns></returns>
        public int GetVirtualizedViewportOffset(IAutomationPeer virtualizingPanel)
        {
            var cmd = new SilverlightCommand(SilverlightCommandType.GetVirtualizedViewportOffset, virtualizingPanel);
            return int.Parse(ExecuteSLCommand(cmd).Out);
        }

        /// <summary>
        /// Create a browser command from the slCommand passed in
        /// </summary>
        BrowserCommand CreateCommand(SilverlightCommand SlCommand)
        {
            if (SlCommand.Reference != null)
            {
                // Paths must be resolved before serializing, because AsString writes the reference
                // as it stands.
                SlCommand.Reference.EnsureReferencePath();
                if (SlCommand.Reference2 != null)
                {
                    SlCommand.Reference2.EnsureReferencePath();
                }
            }

            return new BrowserCommand(BrowserCommandType.AutomationAdapter,
                                      BrowserInformationType.None,
                                      BrowserActionType.None,
                                      SlCommand.AsString(),
                                      _target());
        }

        /// <summary>
        /// Execute Silverlight command via JavaScript
        /// </summary>
        /// <param name="cmd"></param>
        SilverlightResponse ExecuteSLCommand(SilverlightCommand cmd)
        {
            var slBrowserCommand = CreateCommand(cmd);
            // The response is parsed before any status check, so an unparseable reply throws from
            // deserialization.
            SilverlightResponse sr = SilverlightResponse.FromString(_execute(slBrowserCommand).Response);

            if (sr.Status == ResponseStatus.ERROR)
            {
                throw new ExecuteSilverlightCommandException(String.Format("[Silverlight Extension Error] Details: {0}", sr.Error));
            }
            else if (sr.Status == ResponseStatus.ELEMENT_NOT_FOUND)
            {
                throw new Common.Exceptions.FindElementException(String.Format("Unable to find the specified element: {0}", sr.Error));
            }

            // The helper reports tree rebuilds so the local tree stays in step; callers that read
            // the tree after a command depend on this.
            if (sr.TreeChanged)
            {
                _app.VisualTree.Refresh();
            }
            return sr;
        }
    }
}
