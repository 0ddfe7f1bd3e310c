/*
 * Converts short or int values into a caller-chosen enum type through Enum.ToObject.
 */
using System;

namespace Telerik.TestStudio.Scheduling.WindowsService.ObjectParsing
{
    internal class EnumParser
    {
        internal static T ParseEnum<T>(short value)
        {
            // Values without a named member still convert; a non-enum T throws ArgumentException.
            return (T)Enum.ToObject(typeof(T), value);
        }

        internal static T ParseEnum<T>(int value)
        {
            return (T)Enum.ToObject(typeof(T), value);
        }       
    }
}
