/*
 * Compares two boxed values of the same runtime type with Comparer<T>.Default by closing the
 * generic CompareInternal over that type through reflection. Each closed method is cached per type
 * under a lock. MaxOrDefault uses this comparison to pick the largest element of a sequence.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Telerik.TestingFramework
{
    public static class UniversalComparer
    {
        /// <summary>
        /// The open generic method, found by name among the non-public static methods.
        /// </summary>
        private static readonly MethodInfo s_factoryMethodInfo_CompareInternal = typeof(UniversalComparer).GetMethods(BindingFlags.Static | BindingFlags.NonPublic).First(m => m.Name == "CompareInternal");
        private static readonly Dictionary<Type, MethodInfo> s_generatedMethodInfoDictionary_CompareInternal = new Dictionary<Type, MethodInfo>();

        private static int CompareInternal<T>(T value1, T value2) { return Comparer<T>.Default.Compare(value1, value2); }

        public static int Compare(Object value1, Object value2)
        {
            // A null first value throws NullReferenceException here.
            var value1Type = value1.GetType();

            // The runtime types must match exactly, so an int 1 and a long 1 throw
            // InvalidOperationException.
            if (value1Type != value2.GetType())
            {
                throw new InvalidOperationException();
            }

            MethodInfo methodInfo_CompareInternal_Generic;
            lock (s_generatedMethodInfoDictionary_CompareInternal)
            {
                if (!s_generatedMethodInfoDictionary_CompareInternal.TryGetValue(value1Type, out methodInfo_CompareInternal_Generic))
                {
                    // Closed once per type, for example CompareInternal<int>, then reused from the
                    // cache.
                    methodInfo_CompareInternal_Generic = s_factoryMethodInfo_CompareInternal.MakeGenericMethod(value1Type);
                    s_generatedMethodInfoDictionary_CompareInternal.Add(value1Type, methodInfo_CompareInternal_Generic);
                }
            }

            // Compare(3, 5) invokes CompareInternal<int> and returns a negative number; exceptions
            // from the comparer arrive wrapped in TargetInvocationException.
            var retVal = (int)methodInfo_CompareInternal_Generic.Invoke(null, new[] { value1, value2 });

            return retVal;
        }

        //
        // Return the maximum value within the collection as according to UniversalComparer or return the default(T) value (null) if there are no values in the collection
        //
        public static object MaxOrDefault(this IEnumerable<object> objects)
        {
            // Null for an empty sequence or one holding only nulls.
            object maxValueObject = null;
            foreach (var itemObject in objects)
            {
                // Any item, even null, replaces a missing maximum. Example: {null, 2, 7, 5} gives
                // null, then 2, then 7, and 5 is not greater, so the result is 7.
                if (maxValueObject == null)
                {
                    maxValueObject = itemObject;
                }
                else if (itemObject != null && UniversalComparer.Compare(itemObject, maxValueObject) > 0)
                {
                    maxValueObject = itemObject;
                }
            }
            return maxValueObject;
        }
    }
}
