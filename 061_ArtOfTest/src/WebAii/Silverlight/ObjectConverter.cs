/*
 * Copies property values between a real control-side object and its automation peer, matching
 * public property names through reflection. FromReal walks the peer's properties. It resolves
 * abstract ones to a concrete peer type named after the real value's runtime class in the current
 * peer namespace, recurses into nested peers, and copies enums, value types and strings. ToReal
 * works in reverse, filling a fresh instance of a named type with peers, enums and value types,
 * but not strings or abstract properties. The namespace used for the lookup is static state
 * switched by SetWpfTechNamespace and SetSilverlightTechNamespace, so every caller shares it.
 */
using System;
using System.Linq;
using System.Reflection;

namespace ArtOfTest.WebAii.Silverlight
{
    internal static class ObjectConverter
    {
        /// <summary>
        /// Translate an object from its real type to a respective automation peer object.
        /// </summary>
        /// <param name="realObject"></param>
        /// <param name="peer"></param>
        public static void FromReal(object realObject, object peer)
        {
            var t = peer.GetType();
            // Public instance properties, including inherited ones such as Reference and
            // PropertyBag. Those two match none of the branches below and are skipped.
            var properties = t.GetProperties();

            foreach (PropertyInfo pi in properties)
            {
                Type targetType = pi.PropertyType;
                // An abstract peer type cannot be instantiated, so the concrete peer type is taken
                // from the real value through MapAbstractProperty.
                if (pi.PropertyType.IsAbstract)
                {
                    Type realType = MapAbstractProperty(pi, realObject);
                    // With no mapping, the peer property is cleared only when the real value is
                    // null; otherwise it keeps its current value.
                    if (realType == null)
                    {

                        if (realObject.GetType().GetProperty(pi.Name).GetValue(realObject, null) == null)
                        {
                            pi.SetValue(peer, null, null);
                        }
                        continue;
                    }
                    else
                    {
                        targetType = realType;
                    }
                }

                // A nested peer is created through its parameterless constructor and filled
                // through its own FromRealObject.
                if (typeof(IAutomationPeer).IsAssignableFrom(targetType))
                {
                    var propertyPeer = (IAutomationPeer)Activator.CreateInstance(targetType);
                    propertyPeer.FromRealObject(realObject.GetType().GetProperty(pi.Name).GetValue(realObject, null));
                    pi.SetValue(peer, propertyPeer, null);
                }
                else if (pi.PropertyType.IsEnum)
                {
                    // Enums are converted by name, ignoring case, so the real and peer enum types
                    // need only share member names. A real member named Visible becomes the peer
                    // member named Visible.
                    pi.SetValue(peer, Enum.Parse(pi.PropertyType, realObject.GetType().GetProperty(pi.Name).GetValue(realObject, null).ToString(), true), null);
                }
                else if (targetType.IsValueType)
                {
                    // Assigned as is, so the real property and the peer property must have the
                    // same value type.
                    pi.SetValue(peer, realObject.GetType().GetProperty(pi.Name).GetValue(realObject, null), null);
                }
                else if (targetType == typeof(string))
                {
                    object realValue = realObject.GetType().GetProperty(pi.Name).GetValue(realObject, null);
                    // Takes the real value's ToString text and keeps null as null; a real Uri
                    // value, for example, becomes its text form.
                    pi.SetValue(peer, realValue == null ? null : (string)realValue.ToString(), null);
                }
            }
        }

        /// <summary>
        /// Translate an automation peer to the specified 'real' type.
        /// </summary>
        /// <param name="peer"></param>
        /// <param name="realTypeString"></param>
        /// <returns></returns>
        public static object ToReal(object peer, string realTypeString)
        {
            // The name must resolve through Type.GetType, so it is normally assembly-qualified, as
            // GetRealType returns it. A failure is reported as a NullReferenceException carrying
            // the name.
            Type realType = Type.GetType(realTypeString);
            if (realType == null)
            {
                throw new NullReferenceException(string.Format("Unable to create the type '{0}'", realTypeString));
            }
            // The real type needs a public parameterless constructor.
            object o = Activator.CreateInstance(realType);

            PropertyInfo[] pList = peer.GetType().GetProperties();
            foreach (PropertyInfo pi in pList)
            {
                // Abstract properties are skipped. Strings fall through every branch, so only
                // peers, enums and value types are written back.
                if (!pi.PropertyType.IsAbstract)
                {
                    PropertyInfo pi2 = o.GetType().GetProperty(pi.Name);
                    object s = pi.GetValue(peer, null);
                    if (typeof(IAutomationPeer).IsAssignableFrom(pi.PropertyType))
                    {
                        IAutomationPeer p = (IAutomationPeer)s;
                        object realObj = p.ToRealObject();
                        if (realObj != null)
                        {
                            pi2.SetValue(o, realObj, null);
                        }
                    }
                    else if (pi.PropertyType.IsEnum)
                    {
                        // Parsed by name into the real property's enum type, ignoring case,
                        // mirroring FromReal.
                        pi2.SetValue(o, Enum.Parse(pi2.PropertyType, s.ToString(), true), null);
                    }
                    else if (pi.PropertyType.IsValueType)
                    {
                        pi2.SetValue(o, s, null);
                    }
                }
            }
            return o;
        }

        /// <summary>
        /// Returns null when the real object has no property of that name, when its value is null,
        /// or when no peer type of that name exists.
        /// </summary>
        public static Type MapAbstractProperty(PropertyInfo abstractProperty, object realObject)
        {
            Type retType = null;

            System.Reflection.PropertyInfo pInfo = realObject.GetType().GetProperty(abstractProperty.Name);
            if (pInfo != null && pInfo.GetValue(realObject, null) != null)
            {
                retType = MapRealType(pInfo.GetValue(realObject, null).GetType());
            }
            return retType;
        }

        /// <summary>
        /// Each call changes the namespace for every later MapRealType call, across all callers.
        /// </summary>
        public static void SetWpfTechNamespace() { techNamespace = "ArtOfTest.WebAii.Controls.Xaml.Wpf."; }
        public static void SetSilverlightTechNamespace() { techNamespace = "ArtOfTest.WebAii.Silverlight.UI."; }

        /// <summary>
        /// Starts on the Silverlight peer namespace. The trailing dot lets a bare class name be
        /// appended.
        /// </summary>
        private static string techNamespace = "ArtOfTest.WebAii.Silverlight.UI.";

        public static Type MapRealType(Type realType)
        {
            // Only the simple name is used: a real System.Windows.Controls.Button maps to Button
            // in the current peer namespace. Without an assembly name, Type.GetType searches the
            // calling assembly and the core library, and with false it returns null instead of
            // throwing.
            return Type.GetType(techNamespace + realType.Name.Split(new char[] { '.' }).Last(), false);
        }
    }
}
