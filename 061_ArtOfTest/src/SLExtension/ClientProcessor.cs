/*
 * Turns one text command from browser script into a SilverlightCommand, runs it against a single
 * ClientServices instance chosen by command type, and returns a serialized SilverlightResponse
 * string. Results go into response.Out, often as semicolon-separated invariant-culture numbers or
 * as serialized automation peer objects. Exceptions raised while a command runs are caught and
 * turned into status and error text instead of reaching the script caller. After every command the
 * services' TreeChanged flag is copied into the response and then cleared.
 */
using System;
using System.Reflection;
using System.Windows.Browser;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using ArtOfTest.WebAii.Silverlight;


namespace ArtOfTest.SLExtension
{
    /// <summary>
    /// Members marked ScriptableMember are the ones reachable from page script through the
    /// Silverlight HTML bridge.
    /// </summary>
    public class ClientProcessor : IClientProcessor
    {
        /// <summary>
        /// One services instance lives as long as the processor, so its state, such as TreeChanged
        /// and ElementType, carries across calls.
        /// </summary>
        ClientServices _services;

        public ClientProcessor()
        {
            _services = new ClientServices();
        }

        /// <summary>
        /// A command type with no case falls through the switch and yields a response with no Out
        /// value, apart from any pending TreeChanged flag.
        /// </summary>
        [ScriptableMember]
        public String ProcessCommand(String command)
        {
            // Parsing happens before the try block, so a command string that fails to parse throws
            // to the caller instead of coming back as an ERROR response.
            SilverlightCommand sCommand = SilverlightCommand.FromString(command);
            SilverlightResponse response = new SilverlightResponse();

            try
            {
                switch (sCommand.Type)
                {
                    case SilverlightCommandType.Highlight: 
                        // Value must read "true" or "false" in any letter case; anything else
                        // makes Boolean.Parse throw, which is reported as ERROR.
                        _services.Highlight(sCommand.Reference, Boolean.Parse(sCommand.Value));
                        break;
                    case SilverlightCommandType.GetRectangle:
                        Rect rect;
                        // With no second reference the element's own rectangle is used; otherwise
                        // the two-reference overload is called with both.
                        if (sCommand.Reference2 == null)
                        {
                            rect = _services.GetRectangle(sCommand.Reference);
                        }
                        else
                        {
                            rect = _services.GetRectangle(sCommand.Reference, sCommand.Reference2);
                        }

                        // Invariant culture keeps '.' as the decimal separator, so a rectangle at
                        // (10.5, 20) of size 100x30 is sent as "10.5;20;100;30".
                        response.Out = rect.Left.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + rect.Top.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + rect.Width.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + rect.Height.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case SilverlightCommandType.PublishKnownControls:
                        _services.SetKnownControlTypes(sCommand.Value);
                        
                        // The control types are recorded first, so the plugin attribute that marks
                        // automation as ready is set only once they are in place.
                        HtmlPage.Plugin.SetAttribute(GlobalInfo.IS_AUTOMATIONREADY_ATTRIBUTE, "true");
                        break;
                    case SilverlightCommandType.Invoke:
                        object invokeResult = _services.InvokeMethod(sCommand.Reference, sCommand.Method);
                        // A null return is sent as the literal text "null", while PropGet leaves
                        // Out null for a null value.
                        if (invokeResult == null) response.Out = "null";
                        else response.Out = invokeResult.ToString();
                        break;
                    case SilverlightCommandType.PropGet:
                        object result = _services.GetRealProperty(sCommand.Reference, sCommand.Property);
                        if (result == null) response.Out = null;
                        else if (sCommand.Property.IsAutomationPeer())
                        {
                            Type DestinationType = sCommand.Property.Type;
                            // A List<T> property is recognised by the open generic name "List`1".
                            // Each item is then wrapped in its own automation peer instead of
                            // wrapping the list as one object.
                            if (DestinationType.Name.Equals("List`1", StringComparison.Ordinal))
                            {
                                Type genericListType = typeof(List<>);
                                // A fresh List<T> with the same element type holds the peer
                                // wrappers so the serializer sees the declared list type.
                                genericListType = genericListType.MakeGenericType(DestinationType.GetGenericArguments()[0]);
                                
                                IList newList = Activator.CreateInstance(genericListType) as IList;
                                IList realList = result as IList;

                                // If the value is not an IList, the new list stays empty and an
                                // empty list is serialized.
                                if (realList != null)
                                {
                                    foreach (object obj in realList)
                                    {
                                        Type currentType = DestinationType.GetGenericArguments()[0];
                                        // An abstract peer type cannot be created, so each item's
                                        // concrete runtime type is mapped to a peer type of its
                                        // own.
                                        if (currentType.IsAbstract)
                                            currentType = ObjectConverter.MapRealType(obj.GetType());

                                        IAutomationPeer currentAp = Activator.CreateInstance(currentType) as IAutomationPeer;
                                        // Each peer copies its state from the live object before
                                        // it is added to the list.
                                        currentAp.FromRealObject(obj);
                                        newList.Add(currentAp);
                                    }
                                }

                                // Serialize the list using the generic list type
                                response.Out = ObjectSerializer.Serialize(genericListType, newList);
                            }
                            else
                            {
                                // The same abstract-to-concrete mapping as for list items, applied
                                // to a single value.
                                if (DestinationType.IsAbstract) DestinationType = ObjectConverter.MapRealType(result.GetType());

                                IAutomationPeer automationPeer = Activator.CreateInstance(DestinationType) as IAutomationPeer;
                                automationPeer.FromRealObject(result);

                                response.Out = automationPeer.Serialize();
                            }
                        }
                        else
                        {
                            // Properties that are not automation peers are reported through their
                            // ToString text.
                            response.Out = result.ToString();
                        }
                        break;
                    case SilverlightCommandType.PropSet:
                        object toSet;
                        // Value is converted to the property type in order: peer types are
                        // deserialized and turned back into live objects. Enums keep the raw
                        // string. Nullable bool, int and DateTime accept null or "null" in any
                        // case to clear the property. Any other type goes through
                        // Convert.ChangeType with no format provider.
                        if (sCommand.Property.IsAutomationPeer())
                        {
                            IAutomationPeer ap = (IAutomationPeer)ObjectSerializer.Deserialize(sCommand.Property.Type, sCommand.Value);
                            toSet = ap.ToRealObject();
                        }
                        else if (sCommand.Property.Type.IsEnum)
                        {
                            // The text is handed to SetRealProperty unchanged, so the enum name or
                            // number arrives as a string.
                            toSet = sCommand.Value;
                        }
                        else if (sCommand.Property.Type == typeof(Nullable<bool>))
                        {
                            if (sCommand.Value == null || sCommand.Value.Equals("null", StringComparison.OrdinalIgnoreCase))
                                toSet = (Nullable<bool>)null;
                            else
                                toSet = Boolean.Parse(sCommand.Value);
                        }
                        else if (sCommand.Property.Type == typeof(Nullable<int>))
                        {
                            if (sCommand.Value == null || sCommand.Value.Equals("null", StringComparison.OrdinalIgnoreCase))
                                toSet = (Nullable<int>)null;
                            else
                                toSet = Int32.Parse(sCommand.Value);
                        }
                        else if (sCommand.Property.Type == typeof(Nullable<DateTime>))
                        {
                            if (sCommand.Value == null || sCommand.Value.Equals("null", StringComparison.OrdinalIgnoreCase))
                                toSet = (Nullable<DateTime>)null;
                            else
                                toSet = DateTime.Parse(sCommand.Value);
                        }
                        else
                            toSet = Convert.ChangeType(sCommand.Value, sCommand.Property.Type, null);

                        _services.SetRealProperty(sCommand.Reference, sCommand.Property, toSet);
                        break;
                    case SilverlightCommandType.VisualTree:
                        if (sCommand.Reference == null)
                        {
                            response.Out = _services.SerializeVisualTree();
                        }
                        else
                        {
                            response.Out = _services.SerializeVisualTree(sCommand.Reference);
                        }

                        // Value may carry the hash of a tree the caller already holds. If the
                        // fresh tree hashes the same, Out is cleared so the unchanged tree is not
                        // sent again.
                        if (sCommand.Value != null && GetHash(response.Out).Equals(sCommand.Value, StringComparison.Ordinal))
                        {
                            response.Out = null;
                        }
                        break;
                    case SilverlightCommandType.RefreshAllVisualTrees:
                        response.Out = _services.SerializeAllVisualTrees();
                        break;
                    case SilverlightCommandType.HitTest:
                        // Value has the form "x;y;all", for example "120;45;true", which returns
                        // the ids of all elements at that point as a serialized List<String>. With
                        // "false" only the single element found there is returned. Fewer than
                        // three parts throw, and that is reported as ERROR.
                        String[] split = sCommand.Value.Split(';');
                        if (Boolean.Parse(split[2]))
                        {
                            List<String> uid = _services.ElementsFromPoint(new Point(Double.Parse(split[0]), Double.Parse(split[1])));
                            response.Out = ObjectSerializer.Serialize(typeof(List<String>), uid);
                        }
                        else
                        {
                            FrameworkElement element = _services.ElementFromPoint(new Point(Double.Parse(split[0]), Double.Parse(split[1])));
                            if (element == null)
                            {
                                // "0" means no element was found at the point.
                                response.Out = "0";
                            }
                            else
                            {
                                Rect rectangle = _services.GetRectangle(element);
                                // The element's hash code serves as its id and comes before its
                                // rectangle, for example "12345;10;20;100;30".
                                response.Out = element.GetHashCode().ToString() + ";" + rectangle.Left.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + rectangle.Top.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + rectangle.Width.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";" + rectangle.Height.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }
                        break;
                    case SilverlightCommandType.GetHashCode:
                        response.Out = _services.GetHashCodeForElement(sCommand.Reference).ToString();
                        break;
                    case SilverlightCommandType.GetFocusedElementUid:

                        object focusedElement = System.Windows.Input.FocusManager.GetFocusedElement();
                        // The focused element is identified by the same hash-code id that HitTest
                        // uses, or by an empty string when nothing has focus.
                        response.Out = focusedElement == null ? String.Empty : focusedElement.GetHashCode().ToString();
                        break;
                    case SilverlightCommandType.GetPropList:
                        response.Out = _services.GetPropertyList(sCommand.Reference);
                        break;
                    case SilverlightCommandType.ScrollToVisible:
                        _services.RecursiveScrollToVisible(sCommand.Reference);
                        break;
                    case SilverlightCommandType.GetVirtualizedViewportOffset:
                        response.Out = _services.GetVirtualizedViewportOffset(sCommand.Reference).ToString();
                        break;
                    case SilverlightCommandType.GetTextRecursive:
                        response.Out = _services.GetTextRecursive(sCommand.Reference);
                        break;
                    case SilverlightCommandType.GetVisibility:
                        response.Out = _services.GetVisibility(sCommand.Reference).ToString();
                        break;
                }
            }
            catch (ElementNotFoundException)
            {
                // The ElementType recorded by the services names the kind of element that was
                // being looked up.
                response.Status = ResponseStatus.ELEMENT_NOT_FOUND;
                response.Error = String.Format("Unable to find the element of type: {0}", _services.ElementType);
            }
            catch (Exception ex)
            {
                response.Status = ResponseStatus.ERROR;
                // Exception.ToString includes the type, message and stack trace, so the caller
                // gets the full failure text.
                response.Error = ex.ToString();
            }

            if (_services.TreeChanged)
            {
                // The flag is cleared here, so each tree change is reported in exactly one
                // response.
                _services.TreeChanged = false;
                response.TreeChanged = true;
            }

            return response.AsString();
        }

        /// <summary>
        /// Takes the SHA-1 of the UTF-8 bytes and returns it as Base64; the 20-byte digest always
        /// becomes 28 characters, matching the form of the hash the caller sends in Value.
        /// </summary>
        private String GetHash(String toHash)
        {
            return Convert.ToBase64String(System.Security.Cryptography.SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(toHash)));
        }

        /// <summary>
        /// Script can read this constant to check that the bridge to the processor is working.
        /// </summary>
        [ScriptableMember]
        public String TestConnection
        {
            get
            {
                return ArtOfTest.WebAii.Silverlight.GlobalInfo.WEBAII_CLIENT_CONNECTED;
            }
        }
    }
}
