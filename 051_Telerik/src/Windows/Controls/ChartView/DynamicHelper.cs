using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// A helper class containing methods used to dynamically
    /// create property getters for a given type. 
    /// </summary>
    public static class DynamicHelper
    {
        /// <summary>
        /// Generates IL bytecode which represents a method call to the getter of a given property.
        /// </summary>
        public static GetPropertyValueDelegate CreatePropertyValueGetter(Type type, string propertyName)
        {
            // Only public properties are found; a missing or write-only property is rejected
            // below.
            PropertyInfo property = type.GetProperty(propertyName);

            if (property == null || !property.CanRead)
            {
                throw new ArgumentException("Could not find property '" + propertyName + "' for type '" + type.FullName + "'");
            }

            // The emitted code casts the argument to the declaring type and calls the getter on an
            // object reference, which a struct instance would not provide.
            if (property.DeclaringType.IsValueType)
            {
                throw new ArgumentException("Dynamic getter is not supported for value types.");
            }

            DynamicMethod method = new DynamicMethod("Telerik_DynamicGetter_" + property.Name, typeof(object), new Type[] { typeof(object) });
            ILGenerator il = method.GetILGenerator();

            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Castclass, property.DeclaringType);
            il.Emit(OpCodes.Callvirt, property.GetGetMethod());

            // The delegate returns object, so value-typed results must be boxed before returning.
            if (property.PropertyType.IsValueType)
            {
                il.Emit(OpCodes.Box, property.PropertyType);
            }

            il.Emit(OpCodes.Ret);

            return method.CreateDelegate(typeof(GetPropertyValueDelegate)) as GetPropertyValueDelegate;
        }
    }
}
