/*
 * Executes one automation command from the remote client against the WPF element tree and returns
 * a serialized response. ProcessCommand parses the command string, dispatches on its type to
 * ClientServices or TechSpecific, and records output or error status on a SilverlightResponse.
 * Results that are automation peers are built by ObjectToString, on the element's dispatcher
 * thread where needed. Rectangles are written by RectToString as four invariant-culture numbers.
 * Every reply also reports, then resets, the shared TreeChanged flag, so each tree change is
 * signalled to the client once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using System.Windows;
using System.Windows.Threading;

namespace Telerik.TestingFramework.XamlExtension
{
    /// <summary>
    /// Manages client commands received from the Server
    /// </summary>
    public class ClientProcessor : IClientProcessor
    {
        private ClientServices _services;
        private TechSpecific _techSpecific;

        #region Private Methods

        /// <summary>
        /// Turns a returned value into response text: null stays null, a non-peer value uses
        /// ToString, a List`1 becomes a serialized list of peers, and anything else becomes one
        /// serialized peer.
        /// </summary>
        private string ObjectToString(object obj, bool isAutomationPeer, Type objType)
        {
            string toStringedObject = null;
            if (obj == null)
            {
                toStringedObject = null;
            }
            else if (!isAutomationPeer)
            {
                toStringedObject = obj.ToString();
            }
            else if (objType.Name.Equals("List`1", StringComparison.Ordinal))
            {
                Type listDocumentFixture = typeof(List<>);
                listDocumentFixture = listDocumentFixture.MakeGenericType(new Type[] { objType.GetGenericArguments()[0] });
                // The copy is a fresh List of the peer type, so its serialization describes peers
                // rather than the original elements.
                IList targetList = Activator.CreateInstance(listDocumentFixture) as IList;

                IList sourceList = obj as IList;
                if (sourceList != null)
                {
                    Dispatcher dispatcher = _techSpecific.GetDispatcher(obj);
                    // The source list is walked on its dispatcher's thread when the caller has no
                    // access; otherwise it is walked directly.
                    if (dispatcher != null && !dispatcher.CheckAccess())
                    {
                        _techSpecific.DispatcherInvoke(dispatcher, new Action(() => PopulateCollectionMembers(sourceList, objType, targetList)));
                    }
                    else
                    {
                        PopulateCollectionMembers(sourceList, objType, targetList);
                    }
                }

                // An object that is not an IList still produces a serialized empty list.
                toStringedObject = ObjectSerializer.Serialize(listDocumentFixture, targetList);
            }
            else
            {
                // if the type is abstract we need to map it to its corresponding non abstract
                if (objType.IsAbstract)
                {
                    // An abstract declared type cannot be created, so a concrete peer type is
                    // derived from the runtime type of obj.
                    objType = ObjectConverter.MapRealType(obj.GetType());
                }
                IAutomationPeer targetType = Activator.CreateInstance(objType) as IAutomationPeer;

                Dispatcher dispatcher = _techSpecific.GetDispatcher(obj);
                // FromRealObject reads the element, so it runs through the element's dispatcher
                // before the peer is serialized on this thread.
                _techSpecific.DispatcherInvoke(dispatcher, new Action(() => targetType.FromRealObject(obj)));
                toStringedObject = targetType.Serialize();
            }
            return toStringedObject;
        }

        /// <summary>
        /// Fills list with one new peer per item of collection, using the element type from
        /// objType.
        /// </summary>
        private void PopulateCollectionMembers(IList collection, Type objType, IList list)
        {
            foreach (var item in collection)
            {
                Type setType = objType.GetGenericArguments()[0];
                // An abstract element type is mapped per item, so a mixed list can yield peers of
                // different concrete types.
                if (setType.IsAbstract)
                {
                    setType = ObjectConverter.MapRealType(item.GetType());
                }

                IAutomationPeer targetType = Activator.CreateInstance(setType) as IAutomationPeer;
                targetType.FromRealObject(item);
                list.Add(targetType);
            }
        }

        /// <summary>
        /// Format is Left;Top;Width;Height with invariant culture; for example a rect at 10.5,20
        /// sized 100 by 30 gives "10.5;20;100;30".
        /// </summary>
        private string RectToString(Rect elementRect)
        {
            return elementRect.Left.ToString(CultureInfo.InvariantCulture) + ";"
                 + elementRect.Top.ToString(CultureInfo.InvariantCulture) + ";"
                 + elementRect.Width.ToString(CultureInfo.InvariantCulture) + ";"
                 + elementRect.Height.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the client processor object
        /// </summary>
        internal ClientProcessor(TechSpecific ts)
        {
            _techSpecific = ts;
            // The services object shares the same watcher as this processor.
            _services = new ClientServices(ts);
        }

        #endregion

        #region IClientProcessor Members

        /// <summary>
        /// Processes the command sent by the client.
        /// </summary>
        public string ProcessCommand(string command)
        {
            // Parsed before the try block, so a malformed command string throws to the caller
            // instead of becoming an error response.
            SilverlightCommand cmd = SilverlightCommand.FromString(command);

            // A command type with no case below returns this response as constructed, with no
            // output.
            SilverlightResponse resp = new SilverlightResponse();

            try
            {
                switch (cmd.Type)
                {
                    case SilverlightCommandType.Highlight:
                        {
                            // Value must parse as a bool; any other text throws and is returned as
                            // an ERROR response.
                            _services.Highlight(cmd.Reference, bool.Parse(cmd.Value));

                            break;
                        }

                    case SilverlightCommandType.GetRectangle:
                        {
                            Rect elementRect;

                            // Reference2 is optional; when present the two-reference overload of
                            // GetRectangle is used.
                            if (cmd.Reference2 == null)
                            {
                                elementRect = _services.GetRectangle(cmd.Reference);
                            }
                            else
                            {
                                elementRect = _services.GetRectangle(cmd.Reference, cmd.Reference2);
                            }

                            resp.Out = RectToString(elementRect);

                            break;
                        }

                    case SilverlightCommandType.GetRectangleTimeout:
                        {
                            // Value holds an integer timeout passed to GetRectangle; non-numeric
                            // text becomes an ERROR response.
                            int time = int.Parse(cmd.Value);

                            Rect elementRect = _services.GetRectangle(cmd.Reference, time);

                            resp.Out = RectToString(elementRect);

                            break;
                        }

                    case SilverlightCommandType.GetScreenRectangle:
                        {
                            Rect r = _services.GetScreenRectangle(cmd.Reference);

                            resp.Out = RectToString(r);

                            break;
                        }
                    case SilverlightCommandType.PublishKnownControls:
                        {
                            _services.SetKnownControlTypes(cmd.Value);
                            // Readiness is marked only after the known control types are stored.
                            _techSpecific.MarkReadyForAutomation();
                            break;
                        }
                    case SilverlightCommandType.Invoke:
                        {
                            object o = _services.InvokeMethod(cmd.Reference, cmd.Method);

                            // The method's metadata decides whether the result is serialized as a
                            // peer and which type that peer uses.
                            resp.Out = ObjectToString(o, cmd.Method.ReturnsAutomationPeer(), cmd.Method.ReturnType);

                            break;
                        }
                    case SilverlightCommandType.PropGet:
                        {
                            object o = _services.GetRealProperty(cmd.Reference, cmd.Property);

                            resp.Out = ObjectToString(o, cmd.Property.IsAutomationPeer(), cmd.Property.Type);

                            break;
                        }
                    case SilverlightCommandType.PropSet:
                        {
                            object o;
                            if (cmd.Property.IsAutomationPeer())
                            {
                                // A peer value is deserialized from Value into the declared
                                // property type and turned back into the real object before being
                                // set.
                                o = ((IAutomationPeer)ObjectSerializer.Deserialize(cmd.Property.Type, cmd.Value)).ToRealObject();
                            }
                            else
                            {
                                if (cmd.Property.Type.IsEnum)
                                {
                                    // Enum values are passed on as the raw string; conversion is
                                    // left to SetRealProperty.
                                    o = cmd.Value;
                                }
                                else if (cmd.Property.Type == typeof(Nullable<bool>))
                                {
                                    // For the nullable bool, int and DateTime cases, a null Value
                                    // or "null" in any letter case sets null; otherwise it is
                                    // parsed, for example "42" becomes 42 for int.
                                    if (cmd.Value == null || cmd.Value.Equals("null", StringComparison.OrdinalIgnoreCase)) o = null;
                                    else o = bool.Parse(cmd.Value);
                                }
                                else if (cmd.Property.Type == typeof(Nullable<int>))
                                {
                                    if (cmd.Value == null || cmd.Value.Equals("null", StringComparison.OrdinalIgnoreCase)) o = null;
                                    else o = int.Parse(cmd.Value);
                                }
                                else if (cmd.Property.Type == typeof(Nullable<DateTime>))
                                {
                                    if (cmd.Value == null || cmd.Value.Equals("null", StringComparison.OrdinalIgnoreCase)) o = null;
                                    else o = DateTime.Parse(cmd.Value);
                                }
                                else
                                {
                                    // Other types use Convert.ChangeType with no format provider,
                                    // so the current culture applies to formatted values.
                                    o = Convert.ChangeType(cmd.Value, cmd.Property.Type, null);
                                }
                            }

                            _services.SetRealProperty(cmd.Reference, cmd.Property, o);

                            break;
                        }
                    case SilverlightCommandType.VisualTree:
                        {
                            if (cmd.Reference == null)
                            {
                                resp.Out = _services.SerializeVisualTree();
                            }
                            else
                            {
                                resp.Out = _services.SerializeVisualTree(cmd.Reference);
                            }

                            // Value, when sent, is compared ordinally with Hasher.GetHash of the
                            // new tree; on a match Out is cleared, so an unchanged tree is not
                            // sent again.
                            if (cmd.Value != null)
                            {
                                if (Hasher.GetHash(resp.Out).Equals(cmd.Value, StringComparison.Ordinal))
                                {
                                    resp.Out = null;
                                }
                            }
                            break;
                        }
                    case SilverlightCommandType.RefreshAllVisualTrees:
                        {
                            resp.Out = _services.SerializeAllVisualTrees();
                            break;
                        }
                    case SilverlightCommandType.HitTest:
                        {
                            // Value is "x;y;all", for example "100;250;True"; the third part
                            // chooses all elements at the point versus just the topmost one.
                            string[] parts = cmd.Value.Split(';');
                            if (bool.Parse(parts[2]))
                            {
                                var list = _services.ElementsFromPoint(new Point(double.Parse(parts[0]), double.Parse(parts[1])));
                                // The list of element ids is serialized as List<string>.
                                resp.Out = ObjectSerializer.Serialize(typeof(List<string>), list);
                            }
                            else
                            {
                                var el = _services.ElementFromPoint(new Point(double.Parse(parts[0]), double.Parse(parts[1])));
                                if(el == null)
                                {
                                    // "0" is the reply when nothing is at the point.
                                    resp.Out = "0";
                                }
                                else
                                {
                                    var r = _services.GetRectangle(el, 600000);
                                    // The reply is the element's hash code followed by its
                                    // rectangle, for example "12345;10;20;100;30".
                                    resp.Out = el.GetHashCode().ToString() + ";" + r.Left.ToString(CultureInfo.InvariantCulture) + ";"
                                        + r.Top.ToString(CultureInfo.InvariantCulture) + ";"
                                        + r.Width.ToString(CultureInfo.InvariantCulture) + ";"
                                        + r.Height.ToString(CultureInfo.InvariantCulture);
                                }
                            }
                            break;
                        }
                    case SilverlightCommandType.GetHashCode:
                        {
                            resp.Out = _services.GetHashCodeForElement(cmd.Reference).ToString();
                            break;
                        }
                    case SilverlightCommandType.GetFocusedElementUid:
                        {
                            var el = _techSpecific.GetFocusedElement();
                            // The same hash-code id as in HitTest; an empty string means no
                            // element has focus.
                            resp.Out = el == null ? String.Empty : el.GetHashCode().ToString();
                            break;
                        }
                    case SilverlightCommandType.GetPropList:
                        {
                            resp.Out = _services.GetPropertyList(cmd.Reference);
                            break;
                        }
                    case SilverlightCommandType.ScrollToVisible:
                        {
                            _services.RecursiveScrollToVisible(cmd.Reference);
                            break;
                        }
                    case SilverlightCommandType.GetVirtualizedViewportOffset:
                        {
                            resp.Out = _services.GetVirtualizedViewportOffset(cmd.Reference).ToString();
                            break;
                        }
                    case SilverlightCommandType.GetTextRecursive:
                        {
                            resp.Out = _services.GetTextRecursive(cmd.Reference);
                            break;
                        }
                    case SilverlightCommandType.GetVisibility:
                        {
                            resp.Out = _services.GetVisibility(cmd.Reference).ToString();
                            break;
                        }
                    case SilverlightCommandType.LoadAssembliesFromFolder:
                        {
                            CustomAssemblyLoader.LoadFromFolder(cmd.Value);
                            break;
                        }
                }
            }
            catch (ElementNotFoundException)
            {
                resp.Status = ResponseStatus.ELEMENT_NOT_FOUND;
                resp.Error = string.Format("Unable to find the element of type: {0}", _services.ElementType);
            }
            catch (Exception e)
            {
                // Any other failure, including parse errors, is returned as ERROR with the full
                // exception text.
                resp.Status = ResponseStatus.ERROR;
                resp.Error = e.ToString();
            }

            // This should be called for every command that comes in
            // that is relevant to checking the visual tree for changes.
            if (_services.TreeChanged)
            {
                _services.TreeChanged = false;
                resp.TreeChanged = true;
            }

            return resp.AsString();
        }

        /// <summary>
        /// Returns a string indicating that this processor accepts
        /// connections from Webaii clients.
        /// </summary>
        public string TestConnection
        {
            get
            {
                // Always the same constant, which the client takes as confirmation that it reached
                // a WebAii processor.
                return GlobalInfo.WEBAII_CLIENT_CONNECTED;
            }
        }

        #endregion
    }
}
