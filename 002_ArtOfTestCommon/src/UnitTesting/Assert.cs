using System;
using ArtOfTest.Common.Exceptions;

namespace ArtOfTest.Common.UnitTesting
{
    /// <summary>
    /// Represents a class that contains validation methods available to use with data driving project types.
    /// </summary>
    public static class Assert
    {
        /// <summary>
        /// Verifies that the specified values are equal and throws an <see cref="ArtOfTest.Common.Exceptions.AssertException"/> 
        /// exception if the two values are not equal.
        /// </summary>
        /// <typeparam name="T">The type of objects to compare. Do not specify this type, the compiler assigns
        /// an explicit type to each invocation using information specific to that invocation</typeparam>
        /// <param name="expected">The value that the test expects.</param>
        /// <param name="actual">The actual value that the test produces.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The specified values are not equal.</exception>
        public static void AreEqual<T>(T expected, T actual)
        {
            // The default message is just the method name.
            Assert.AreEqual(expected, actual, "Assert.AreEqual");
        }

        /// <summary>
        /// Verifies that the specified values are equal and throws an <see cref="ArtOfTest.Common.Exceptions.AssertException"/> 
        /// exception if the two values are not equal.
        /// </summary>
        /// <typeparam name="T">The type of objects to compare. Do not specify this type, the compiler assigns
        /// an explicit type to each invocation using information specific to that invocation</typeparam>
        /// <param name="expected">The value that the test expects.</param>
        /// <param name="actual">The actual value that the test produces.</param>
        /// <param name="message">A text message to replace the default exception message.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The specified values are not equal.</exception>
        public static void AreEqual<T>(T expected, T actual, String message)
        {
            // Object.Equals returns true when both values are null, and otherwise uses the Equals
            // of expected.
            if (!Object.Equals(expected, actual))
            {
                // The expected and actual values are passed as text for the exception message.
                throw new AssertException(message, ValueText(expected), ValueText(actual));
            }
        }

        /// <summary>
        /// Verifies that the specified values are not equal and throws an 
        /// <see cref="ArtOfTest.Common.Exceptions.AssertException"/> exception if the two values are equal.
        /// </summary>
        /// <typeparam name="T">The type of objects to compare. Do not specify this type, the compiler assigns
        /// an explicit type to each invocation using information specific to that invocation</typeparam> 
        /// <param name="expected">The first value compare.</param>
        /// <param name="actual">The second value compare.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The specified values are equal.</exception>
        public static void AreNotEqual<T>(T expected, T actual)
        {
            Assert.AreNotEqual(expected, actual, "Assert.AreNotEqual");
        }

        /// <summary>
        /// Verifies that the specified values are not equal and throws an 
        /// <see cref="ArtOfTest.Common.Exceptions.AssertException"/> exception if the two values are equal.
        /// </summary>
        /// <typeparam name="T">The type of objects to compare. Do not specify this type, the compiler assigns
        /// an explicit type to each invocation using information specific to that invocation</typeparam> 
        /// <param name="expected">The first value compare.</param>
        /// <param name="actual">The second value compare.</param>
        /// <param name="message">A text message to replace the default exception message.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The specified values are equal.</exception>
        public static void AreNotEqual<T>(T expected, T actual, String message)
        {
            if (Object.Equals(expected, actual))
            {
                // Prefixed with "!= " so the message reads as an expectation of inequality.
                throw new AssertException(message, "!= " + ValueText(expected), ValueText(actual));
            }
        }

        /// <summary>
        /// Verifies that the specified objects are the same and throws an 
        /// <see cref="ArtOfTest.Common.Exceptions.AssertException"/> exception if the two objects are not the same.
        /// </summary>
        /// <param name="expected">The first object to compare.</param>
        /// <param name="actual">The second object to compare.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The specified objects are not the same.</exception>
        public static void AreSame(object expected, object actual)
        {
            Assert.AreSame(expected, actual, "Assert.AreSame");
        }

        /// <summary>
        /// Verifies that the specified objects are the same and throws an 
        /// <see cref="ArtOfTest.Common.Exceptions.AssertException"/> exception if the two objects are not the same.
        /// </summary>
        /// <param name="expected">The first object to compare.</param>
        /// <param name="actual">The second object to compare.</param>
        /// <param name="message">A text message to replace the default exception message.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">THe specified objects are not the same</exception>
        public static void AreSame(object expected, object actual, String message)
        {
            // Compares references only; for value types, each argument is boxed separately.
            if (!Object.ReferenceEquals(expected, actual))
            {
                throw new AssertException(message, ValueText(expected), ValueText(actual));
            }
        }

        /// <summary>
        /// Verifies that the condition is false and throws an <see cref="ArtOfTest.Common.Exceptions.AssertException"/> 
        /// exception if is not false.
        /// </summary>
        /// <param name="condition">The condition that the test expects to be false.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The condition is not false.</exception>
        public static void IsFalse(bool condition)
        {
            Assert.IsFalse(condition, "Assert.IsFalse");
        }

        /// <summary>
        /// Verifies that the condition is false and throws an <see cref="ArtOfTest.Common.Exceptions.AssertException"/> 
        /// exception if is not false.
        /// </summary>
        /// <param name="condition">The condition that the test expects to be false.</param>
        /// <param name="message">A text message to replace the default exception message.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The condition is not false.</exception>
        public static void IsFalse(bool condition, String message)
        {
            if (condition)
            {
                // Always passes "True" as the actual text, because this line is only reached when
                // condition is true.
                throw new AssertException(message, Boolean.FalseString, condition.ToString());
            }
        }

        /// <summary>
        /// Verifies that the specified object is not null and throws an 
        /// <see cref="ArtOfTest.Common.Exceptions.AssertException"/> exception if the object is null.
        /// </summary>
        /// <param name="value">The object value that the test expects to be non null.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The specified object value is null</exception>
        public static void IsNotNull(Object value)
        {
            Assert.IsNotNull(value, "Assert.IsNotNull");
        }

        /// <summary>
        /// Verifies that the specified object is not null and throws an 
        /// <see cref="ArtOfTest.Common.Exceptions.AssertException"/> exception if the object is null.
        /// </summary>
        /// <param name="value">The object value that the test expects to be non null.</param>
        /// <param name="message">A text message to replace the default exception message.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The specified object value is null</exception>
        public static void IsNotNull(Object value, String message)
        {
            if (value == null)
            {
                throw new AssertException(message, "Not Null", "Null");
            }
        }

        /// <summary>
        /// Verifies that the specified object is null and throws an <see cref="ArtOfTest.Common.Exceptions.AssertException"/> 
        /// exception if the object is not null.
        /// </summary>
        /// <param name="value">The object value that the test expects to be null.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The specified object value is not null.</exception>
        public static void IsNull(Object value)
        {
            Assert.IsNull(value, "Assert.IsNull");
        }

        /// <summary>
        /// Verifies that the specified object is null and throws an <see cref="ArtOfTest.Common.Exceptions.AssertException"/> 
        /// exception if the object is not null.
        /// </summary>
        /// <param name="value">The object value that the test expects to be null.</param>
        /// <param name="message">A text message to replace the default exception message.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The specified object value is not null.</exception>
        public static void IsNull(Object value, String message)
        {
            if (value != null)
            {
                throw new AssertException(message, "Null", "Not Null");
            }
        }

        /// <summary>
        /// Verifies that the condition is true and throws an <see cref="ArtOfTest.Common.Exceptions.AssertException"/> 
        /// exception if is not true.
        /// </summary>
        /// <param name="condition">The condition that the test expects to be true.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The condition is not true.</exception>
        public static void IsTrue(bool condition)
        {
            Assert.IsTrue(condition, "Assert.IsTrue");
        }

        /// <summary>
        /// Verifies that the condition is true and throws an <see cref="ArtOfTest.Common.Exceptions.AssertException"/> 
        /// exception if is not true.
        /// </summary>
        /// <param name="condition">The condition that the test expects to be true.</param>
        /// <param name="message">A text message to replace the default exception message.</param>
        /// <exception cref="ArtOfTest.Common.Exceptions.AssertException">The condition is not true.</exception>
        public static void IsTrue(bool condition, String message)
        {
            if (!condition)
            {
                throw new AssertException(message, Boolean.TrueString, condition.ToString());
            }
        }

        /// <summary>
        /// The text of a value for the exception message; a null value reads "Null".
        /// </summary>
        private static string ValueText(object value)
        {
            return value == null ? "Null" : value.ToString();
        }
    }
}
