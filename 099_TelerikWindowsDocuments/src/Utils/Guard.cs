using System;

namespace Telerik.Windows.Documents.Utils
{
    /// <summary>
    /// Argument and state checks that throw when a value breaks them.
    /// </summary>
    internal static class Guard
    {
        public static void ThrowExceptionIfNull(object value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        public static void ThrowExceptionIfNullOrEmpty(string value, string parameterName)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Value cannot be null or empty.", parameterName);
            }
        }

        public static void ThrowExceptionIfLessThan<T>(T minimum, T value, string parameterName)
            where T : IComparable<T>
        {
            if (value.CompareTo(minimum) < 0)
            {
                throw new ArgumentOutOfRangeException(parameterName, value, "Value cannot be less than " + minimum + ".");
            }
        }

        public static void ThrowExceptionIfNotInRange<T>(T minimum, T maximum, T value, string parameterName)
            where T : IComparable<T>
        {
            if (value.CompareTo(minimum) < 0 || value.CompareTo(maximum) > 0)
            {
                throw new ArgumentOutOfRangeException(parameterName, value, "Value must be between " + minimum + " and " + maximum + ".");
            }
        }

        public static void ThrowExceptionIfOutOfRange<T>(T minimum, T maximum, T value, string parameterName)
            where T : IComparable<T>
        {
            ThrowExceptionIfNotInRange(minimum, maximum, value, parameterName);
        }

        public static void ThrowExceptionIfTrue(bool condition, string message)
        {
            if (condition)
            {
                throw new InvalidOperationException(message);
            }
        }

        public static void ThrowExceptionIfFalse(bool condition, string message)
        {
            ThrowExceptionIfTrue(!condition, message);
        }

        public static void ThrowExceptionIfConditionNotSatisfied(bool condition, string message)
        {
            ThrowExceptionIfTrue(!condition, message);
        }
    }
}
