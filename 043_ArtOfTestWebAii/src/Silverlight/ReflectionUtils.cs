using System;

#if SILVERLIGHT
using System.Windows;
using System.Windows.Controls;
#endif

#if WPF
using System.Windows;
#endif
using System.Reflection;
#if !RELAX
using ArtOfTest.WebAii.Core;
#endif

namespace ArtOfTest.WebAii.Silverlight
{
    internal static class ReflectionUtils
    {
        public static Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public static Type GetType(string typeName)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(typeName);
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }

        public static object GetProperty(object obj, string propertyName)
        {
            Type type = obj.GetType();

            PropertyInfo pi = null;

            while (type != null)
            {
                pi = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
                if (pi != null)
                    break;

                type = type.BaseType;
            }

            if (pi != null)
            {
                return pi.GetValue(obj, null);
            }


            return null;
        }
    }
}
