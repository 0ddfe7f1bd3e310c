/*
 * Executes text commands sent from browser script against a Silverlight UI and returns each result
 * as a response string. ProcessCommand parses the command and switches on its type. Most cases
 * call ClientServices; a few call TechSpecific directly. Results go through ObjectToString or
 * RectToString before being stored in the response. When a result is an automation peer,
 * ObjectToString creates wrapper objects, fills them from the real objects on the dispatcher
 * thread and serializes them. Every command ends by reading and clearing the shared TreeChanged
 * flag on ClientServices, so the caller learns of a visual-tree change in the next response.
 */
namespace Telerik.TestingFramework.XamlExtension
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Browser;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Script-facing entry point. One ClientServices is built over the same TechSpecific that the
    /// dispatcher and focus calls use.
    /// </summary>
    public class ClientProcessor : IClientProcessor
    {
        /// <summary>
        /// Does the element lookups, property access and tree serialization. It also carries the
        /// TreeChanged and ElementType state that ProcessCommand reads after each command.
        /// </summary>
        private ClientServices _services;

        /// <summary>
        /// Supplies the platform calls this class needs: dispatcher lookup and invocation, focus,
        /// and readiness marking.
        /// </summary>
        private TechSpecific _techSpecific;

        /// <summary>
        /// Has three outcomes: null input gives null, automation peers give serialized wrapper
        /// objects, and anything else gives obj.ToString(). objType is the declared type, not
        /// obj.GetType(), so it picks which wrapper gets built.
        /// </summary>
        private string ObjectToString(object obj, bool isAutomationPeer, Type objType)
        {
            string str = null;
            if (obj == null)
            {
                str = null;
            }
            else if (isAutomationPeer)
            {
                // Matches any generic type whose simple name is List`1 and treats it as a list of
                // peer wrappers whose element type is the generic argument.
                if (objType.Name.Equals("List`1", StringComparison.Ordinal))
                {
                    // the object we have is a collection of automation peers
                    // we will construct a new list which includes the serialized automation peers
                    Type genericType = typeof(List<>);
                    // Builds List<T> over the declared element type, so the serializer below
                    // receives the same type that was created here.
                    genericType = genericType.MakeGenericType(new Type[] { objType.GetGenericArguments()[0] });
                    IList peers = Activator.CreateInstance(genericType) as IList;

                    IList collection = obj as IList;
                    // If obj does not implement IList, nothing is added and an empty list is
                    // serialized.
                    if (collection != null)
                    {
                        // for every automation peer, create an instance of the generic automation peer objects
                        Dispatcher disp = this._techSpecific.GetDispatcher(obj);
                        // A null dispatcher or CheckAccess returning true means the items can be
                        // read on the current thread, so the dispatcher call is skipped.
                        if (disp == null || disp.CheckAccess())
                        {
                            // either there is no dispatcher, or we are on the correct thread
                            this.PopulateCollectionMembers(collection, objType, peers);
                        }
                        else
                        {
                            // The lambda writes into the captured peers list. The serialization
                            // below reads that list, so it relies on this call having run the
                            // action by the time it returns.
                            this._techSpecific.DispatcherInvoke(
                                disp, 
                                new Action(() =>
                                    {
                                        this.PopulateCollectionMembers(collection, objType, peers);
                                    }),
                                null);
                        }

                    }

                    // finally serialize the entire list
                    str = ObjectSerializer.Serialize(genericType, peers);
                }
                else
                {
                    // in case the type is abstract we need to map the type to real generic object
                    if (objType.IsAbstract)
                    {
                        // Activator cannot create an abstract type, so the runtime type of obj is
                        // mapped to a concrete wrapper type.
                        objType = ObjectConverter.MapRealType(obj.GetType());
                    }

                    IAutomationPeer peer = Activator.CreateInstance(objType) as IAutomationPeer;
                    Dispatcher dispatcher = this._techSpecific.GetDispatcher(obj);
                    // Unlike the list branch, there is no CheckAccess shortcut here: filling the
                    // single wrapper always goes through DispatcherInvoke.
                    this._techSpecific.DispatcherInvoke(
                            dispatcher,
                            new Action(() =>
                            {
                                peer.FromRealObject(obj);
                            }),
                            null);
                    
                    // Serialization runs on the calling thread and uses only the data the wrapper
                    // copied in FromRealObject.
                    str = peer.Serialize();
                }
            }
            else
            {
                str = obj.ToString();
            }
            return str;
        }

        /// <summary>
        /// Must run on the thread that owns the items, because FromRealObject reads them. Each item
        /// gets its own wrapper, added in enumeration order.
        /// </summary>
        private void PopulateCollectionMembers(IList collection, Type objType, IList list)
        {
            foreach (object obj in collection)
            {
                Type collectionType = objType.GetGenericArguments()[0];
                if (collectionType.IsAbstract)
                {
                    // The concrete type is resolved per item. A list declared over an abstract
                    // peer type that holds two different runtime types therefore gets two
                    // different wrapper types.
                    collectionType = ObjectConverter.MapRealType(obj.GetType());
                }

                IAutomationPeer peer = Activator.CreateInstance(collectionType) as IAutomationPeer;
                peer.FromRealObject(obj);
                list.Add(peer);
            }
        }

        private string RectToString(Rect elementRect)
        {
            // Produces "Left;Top;Width;Height" with invariant culture. For example, Rect(10.5, 20,
            // 100, 30) becomes "10.5;20;100;30", and a comma-decimal culture cannot clash with the
            // separators.
            return elementRect.Left.ToString(CultureInfo.InvariantCulture) + ";" + elementRect.Top.ToString(CultureInfo.InvariantCulture) + ";" + elementRect.Width.ToString(CultureInfo.InvariantCulture) + ";" + elementRect.Height.ToString(CultureInfo.InvariantCulture);
        }

        internal ClientProcessor(TechSpecific ts)
        {
            this._techSpecific = ts;
            this._services = new ClientServices(ts);
        }

        /// <summary>
        /// Callable from browser script. Failures raised while handling a command become a Status
        /// and Error in the response rather than an exception.
        /// </summary>
        [ScriptableMember]
        public string ProcessCommand(string command)
        {
            // Parsing happens before the try block, so exceptions from FromString are not
            // converted into an error response.
            SilverlightCommand silverlightCommand = SilverlightCommand.FromString(command);
            // Commands that produce no output leave Out at its default.
            SilverlightResponse silverlightResponse = new SilverlightResponse();

            try
            {
                Rect elementRect;
                switch (silverlightCommand.Type)
                {
                    case SilverlightCommandType.Highlight:
                        this._services.Highlight(silverlightCommand.Reference, bool.Parse(silverlightCommand.Value));
                        break;

                    case SilverlightCommandType.GetRectangle:
                        // The two-reference overload is used only when the command carries a
                        // second reference.
                        elementRect = (silverlightCommand.Reference2 == null) ? this._services.GetRectangle(silverlightCommand.Reference) : this._services.GetRectangle(silverlightCommand.Reference, silverlightCommand.Reference2);
                        silverlightResponse.Out = this.RectToString(elementRect);
                        break;

                    case SilverlightCommandType.GetRectangleTimeout:
                        // Value holds the timeout in milliseconds. Text that is not an integer
                        // throws FormatException, which becomes an ERROR response.
                        int timerOfSpecifiedMilliseconds = int.Parse(silverlightCommand.Value);
                        elementRect = this._services.GetRectangle(silverlightCommand.Reference, timerOfSpecifiedMilliseconds);
                        silverlightResponse.Out = this.RectToString(elementRect);
                        break;

                    case SilverlightCommandType.GetScreenRectangle:
                        elementRect = this._services.GetScreenRectangle(silverlightCommand.Reference);
                        silverlightResponse.Out = this.RectToString(elementRect);
                        break;

                    case SilverlightCommandType.PublishKnownControls:
                        // The known control types are stored before the client is marked ready for
                        // automation.
                        this._services.SetKnownControlTypes(silverlightCommand.Value);
                        this._techSpecific.MarkReadyForAutomation();
                        break;

                    case SilverlightCommandType.Invoke:
                        object obj = this._services.InvokeMethod(silverlightCommand.Reference, silverlightCommand.Method);
                        // The method description decides whether the result is wrapped as a peer,
                        // and its ReturnType picks the wrapper type.
                        silverlightResponse.Out = this.ObjectToString(obj, silverlightCommand.Method.ReturnsAutomationPeer(), silverlightCommand.Method.ReturnType);
                        break;

                    case SilverlightCommandType.PropGet:
                        object o = this._services.GetRealProperty(silverlightCommand.Reference, silverlightCommand.Property);
                        silverlightResponse.Out = this.ObjectToString(o, silverlightCommand.Property.IsAutomationPeer(), silverlightCommand.Property.Type);
                        break;

                    case SilverlightCommandType.PropSet:
                        object propertyValue;
                        if (silverlightCommand.Property.IsAutomationPeer())
                        {
                            // The value arrives as a serialized wrapper and is turned back into
                            // the real object before it is assigned.
                            propertyValue = ((IAutomationPeer)ObjectSerializer.Deserialize(silverlightCommand.Property.Type, silverlightCommand.Value)).ToRealObject();
                        }
                        else if (silverlightCommand.Property.Type.IsEnum)
                        {
                            // Enum values are passed on as their string text; conversion is left
                            // to SetRealProperty.
                            propertyValue = silverlightCommand.Value;
                        }
                        else if (silverlightCommand.Property.Type == typeof(bool?))
                        {
                            // A missing value or the text "null" in any case, such as "NULL", sets
                            // null; otherwise "true" gives true. The int? and DateTime? branches
                            // follow the same rule.
                            if (silverlightCommand.Value != null && !silverlightCommand.Value.Equals("null", StringComparison.OrdinalIgnoreCase))
                            {
                                propertyValue = bool.Parse(silverlightCommand.Value);
                            }
                            else
                            {
                                propertyValue = null;
                            }
                        }
                        else if (silverlightCommand.Property.Type == typeof(int?))
                        {
                            if (silverlightCommand.Value != null && !silverlightCommand.Value.Equals("null", StringComparison.OrdinalIgnoreCase))
                            {
                                propertyValue = int.Parse(silverlightCommand.Value);
                            }
                            else
                            {
                                propertyValue = null;
                            }
                        }
                        else if (silverlightCommand.Property.Type == typeof(DateTime?))
                        {
                            if (silverlightCommand.Value != null && !silverlightCommand.Value.Equals("null", StringComparison.OrdinalIgnoreCase))
                            {
                                // DateTime.Parse uses the current culture, so the date text must
                                // match it.
                                propertyValue = DateTime.Parse(silverlightCommand.Value);
                            }
                            else
                            {
                                propertyValue = null;
                            }
                        }
                        else
                        {
                            // Other types use Convert.ChangeType with a null provider, which means
                            // current-culture formatting; for example, "3" becomes the int 3.
                            propertyValue = Convert.ChangeType(silverlightCommand.Value, silverlightCommand.Property.Type, null);
                        }

                        this._services.SetRealProperty(silverlightCommand.Reference, silverlightCommand.Property, propertyValue);
                        break;

                    case SilverlightCommandType.VisualTree:
                        if (silverlightCommand.Reference == null)
                        {
                            silverlightResponse.Out = this._services.SerializeVisualTree();
                        }
                        else
                        {
                            silverlightResponse.Out = this._services.SerializeVisualTree(silverlightCommand.Reference);
                        }

                        // Value holds the hash of the tree the caller already has. If the new
                        // serialization hashes the same, Out is cleared so an unchanged tree is
                        // not sent again.
                        if (silverlightCommand.Value != null && Hasher.GetHash(silverlightResponse.Out).Equals(silverlightCommand.Value, StringComparison.Ordinal))
                        {
                            silverlightResponse.Out = null;
                        }

                        break;

                    case SilverlightCommandType.RefreshAllVisualTrees:
                        silverlightResponse.Out = this._services.SerializeAllVisualTrees();
                        break;

                    case SilverlightCommandType.HitTest:
                        // Value is "x;y;all". When all is true, every element at the point is
                        // returned as a serialized string list; otherwise only the single element
                        // is returned.
                        string[] numArray = silverlightCommand.Value.Split(';');
                        if (bool.Parse(numArray[2]))
                        {
                            List<string> value = this._services.ElementsFromPoint(new Point(double.Parse(numArray[0]), double.Parse(numArray[1])));
                            silverlightResponse.Out = ObjectSerializer.Serialize(typeof(List<string>), value);
                        }
                        else
                        {
                            FrameworkElement element = this._services.ElementFromPoint(new Point(double.Parse(numArray[0]), double.Parse(numArray[1])));
                            if (element == null)
                            {
                                // "0" tells the caller that no element was found at the point.
                                silverlightResponse.Out = "0";
                            }
                            else
                            {
                                Rect rectangle = this._services.GetRectangle(element, 600000);
                                // Output is "hash;Left;Top;Width;Height", which is the
                                // RectToString layout with the element's hash code in front.
                                silverlightResponse.Out = element.GetHashCode().ToString() + ";" + rectangle.Left.ToString(CultureInfo.InvariantCulture)
                                    + ";" + rectangle.Top.ToString(CultureInfo.InvariantCulture)
                                    + ";" + rectangle.Width.ToString(CultureInfo.InvariantCulture)
                                    + ";" + rectangle.Height.ToString(CultureInfo.InvariantCulture);
                            }
                        }
                        break;

                    case SilverlightCommandType.GetHashCode:
                        silverlightResponse.Out = (this._services.GetHashCodeForElement(silverlightCommand.Reference)).ToString();
                        break;

                    case SilverlightCommandType.GetFocusedElementUid:
                        object focusedElement = this._techSpecific.GetFocusedElement();
                        // An empty string means nothing has focus; otherwise the element is
                        // identified by its hash code, the same form HitTest returns.
                        silverlightResponse.Out = (focusedElement == null) ? string.Empty : (focusedElement.GetHashCode().ToString());
                        break;

                    case SilverlightCommandType.GetPropList:
                        silverlightResponse.Out = this._services.GetPropertyList(silverlightCommand.Reference);
                        break;

                    case SilverlightCommandType.ScrollToVisible:
                        this._services.RecursiveScrollToVisible(silverlightCommand.Reference);
                        break;

                    case SilverlightCommandType.GetVirtualizedViewportOffset:
                        silverlightResponse.Out = this._services.GetVirtualizedViewportOffset(silverlightCommand.Reference).ToString();
                        break;

                    case SilverlightCommandType.GetTextRecursive:
                        silverlightResponse.Out = this._services.GetTextRecursive(silverlightCommand.Reference);
                        break;

                    case SilverlightCommandType.GetVisibility:
                        silverlightResponse.Out = this._services.GetVisibility(silverlightCommand.Reference).ToString();
                        break;
                    case SilverlightCommandType.LoadAssembliesFromFolder:
                        // Value holds the folder path to load assemblies from.
                        CustomAssemblyLoader.LoadFromFolder(silverlightCommand.Value);
                        break;
                }
            }
            catch (ElementNotFoundException)
            {
                // The message names the element type held in _services.ElementType.
                silverlightResponse.Status = ResponseStatus.ELEMENT_NOT_FOUND;
                silverlightResponse.Error = string.Format("Unable to find the element of type: {0}", new object[] { this._services.ElementType });
            }
            catch (Exception exception)
            {
                silverlightResponse.Status = ResponseStatus.ERROR;
                // Any other failure returns the full exception text, including the stack trace, to
                // the caller.
                silverlightResponse.Error = exception.ToString();
            }

            // Checked after both success and failure. The flag is cleared as it is reported, so
            // each change is flagged in exactly one response.
            if (this._services.TreeChanged)
            {
                this._services.TreeChanged = false;
                silverlightResponse.TreeChanged = true;
            }

            return silverlightResponse.AsString();
        }

        [ScriptableMember]
        public string TestConnection
        {
            get
            {
                // Returns a fixed constant that script can compare to confirm the bridge is
                // reachable.
                return GlobalInfo.WEBAII_CLIENT_CONNECTED;
            }
        }
    }
}
