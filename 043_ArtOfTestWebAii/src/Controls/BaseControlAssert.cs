using System;

using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Win32;
using System.Text.RegularExpressions;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using ArtOfTest.Common.Exceptions;
using ArtOfTest.WebAii.Controls;

namespace ArtOfTest.WebAii.Controls
{
    /// 
    /// Represents a base assert class for all html controls
    /// 
    public abstract class BaseControlAssert<T> where T : Control
    {
        /// <summary>
        /// Null until set, either by the constructor taking a control or by the Target setter.
        /// </summary>
        private T _target;
        /// 
        /// Default constructor
        /// 
        public BaseControlAssert() { }

        /// 
        /// The corresponding Control that we are performing asserts on
        /// 
        /// Control object to assert against
        public BaseControlAssert(T control)
        {
            Target = control;
        }

        /// 
        /// Control object for this assert that we are performing asserts on
        /// 
        public T Target
        {
            get
            {
                return _target;
            }
            set
            {
                _target = value;
            }
        }

        #region Internal Utils
        /// 
        /// Compares a number to a range of numbers using the specified compare type
        /// 
        /// The number to check
        /// lower end of the range
        /// upper end of the range
        /// Desired range compare type
        /// true if numbers are comparable.
        public static bool NumberCompareRange(int number, int lowerEnd, int upperEnd, ArtOfTest.Common.NumberRangeCompareType compareType)
        {
            // Both ends are excluded: with range 1 to 5, InRange is true only for 2, 3, 4 and
            // OutsideRange only below 1 or above 5, so 1 and 5 match neither.
            switch (compareType)
            {
                case ArtOfTest.Common.NumberRangeCompareType.InRange:
                    {
                        return (number > lowerEnd && number < upperEnd);
                    }
                case ArtOfTest.Common.NumberRangeCompareType.OutsideRange:
                    {
                        return (number < lowerEnd || number > upperEnd);
                    }
            }
            // Any compare type not handled above counts as a failed match rather than an error.
            return false;
        }

        /// 
        /// Compares to numbers using the specified compare type
        /// 
        /// The number to check
        /// The number to check for
        /// The compare type to use
        /// true if numbers are comparable.
        public static bool NumberCompare(int leftPortion, int rightPortion, ArtOfTest.Common.NumberCompareType compareType)
        {
            // Returns false for a compare type not listed.
            switch (compareType)
            {
                case ArtOfTest.Common.NumberCompareType.Equals:
                    {
                        return (leftPortion == rightPortion);
                    }
                case ArtOfTest.Common.NumberCompareType.GreaterThan:
                    {
                        return (leftPortion > rightPortion);
                    }
                case ArtOfTest.Common.NumberCompareType.GreaterThanOrEqual:
                    {
                        return (leftPortion >= rightPortion);
                    }
                case ArtOfTest.Common.NumberCompareType.LessThan:
                    {
                        return (leftPortion < rightPortion);
                    }
                case ArtOfTest.Common.NumberCompareType.LessThanOrEqual:
                    {
                        return (leftPortion <= rightPortion);
                    }
                case ArtOfTest.Common.NumberCompareType.NotEqual:
                    {
                        return (leftPortion != rightPortion);
                    }
            }
            return false;
        }

        /// 
        /// Compres a string against another string.
        /// 
        /// Left portion of compare
        /// Right portion of compare
        /// Compare type
        /// true if strings match according to compare type
        public static bool StringCompare(string a, string b, ArtOfTest.Common.StringCompareType compareType)
        {
            // All cases except RegEx ignore case using ordinal rules. A null a throws
            // NullReferenceException; a null b throws ArgumentNullException in IndexOf, StartsWith
            // and EndsWith.
            switch (compareType)
            {
                case ArtOfTest.Common.StringCompareType.NotContain:
                    {
                        // An empty b is found at index 0, so NotContain with an empty b is always
                        // false and Contains always true.
                        return (a.IndexOf(b, StringComparison.OrdinalIgnoreCase) == -1);
                    }
                case ArtOfTest.Common.StringCompareType.Contains:
                    {
                        return (a.IndexOf(b, StringComparison.OrdinalIgnoreCase) != -1);
                    }
                case ArtOfTest.Common.StringCompareType.EndsWith:
                    {
                        return (a.EndsWith(b, StringComparison.OrdinalIgnoreCase));
                    }
                case ArtOfTest.Common.StringCompareType.StartsWith:
                    {
                        return (a.StartsWith(b, StringComparison.OrdinalIgnoreCase));
                    }
                case ArtOfTest.Common.StringCompareType.Exact:
                    {
                        return (a.Equals(b, StringComparison.OrdinalIgnoreCase));
                    }
                case ArtOfTest.Common.StringCompareType.RegEx:
                    {
                        // b is a pattern here, so characters such as dot or brackets have special
                        // meaning, and unlike the other cases the match is case-sensitive. A
                        // malformed pattern throws ArgumentException.
                        Regex r = new Regex(b);
                        return r.Match(a).Success;
                    }
            }
            return false;
        }

        /// 
        /// Performs a number assert as expected and throws exception if things don't work out
        /// 
        /// The left portion of the number comparison
        /// The right number to compare with
        /// The compare type to use
        /// Throws an assert exception if the numbers don't match according to the compare type
        protected bool AssertNumber(int leftPortion, int rightPortion, ArtOfTest.Common.NumberCompareType compareType, bool throwOnFailure = true)
        {
            // Uses CompareUtils from ArtOfTest.Common, not the NumberCompare defined in this
            // class, since the compare type is the ArtOfTest.Common enum. rightPortion is reported
            // as the expected value.
            return Assert(ArtOfTest.Common.CompareUtils.NumberCompare(leftPortion, rightPortion, compareType),
                    string.Format("Number match failed (CompareType:{0})", compareType.ToString()),
                    rightPortion.ToString(),
                    leftPortion.ToString(),
                    throwOnFailure
                    );
        }

        /// 
        /// Implements a string compare using the compare type provided
        /// 
        /// The string to compare
        /// The actual string
        /// How to compare the 2 strings
        /// if it doesn't match that will be throwned.
        protected bool AssertString(string expected, string actual, ArtOfTest.Common.StringCompareType compareType, bool throwOnFailure = true)
        {
            // The arguments to StringCompare are passed as actual first and then expected, so
            // expected is the text searched for, or the pattern in a regex compare.
            return Assert(ArtOfTest.Common.CompareUtils.StringCompare(actual, expected, compareType),
                string.Format("String match failed (CompareType:{0}).", compareType.ToString()),
            expected,
            actual,
            throwOnFailure);
        }

        /// 
        /// Basic assert that takes a condition as well as a Message to log on failure.
        /// 
        /// The condition to check
        /// Message to log on failure
        /// expected value
        /// actual value
        /// 
        /// if the assert fails
        protected bool Assert(bool condition, string message, string expected, string actual, bool throwAssert)
        {
            // Throws only when the condition fails and throwAssert is set; otherwise the result is
            // returned for the caller to act on.
            if (!condition)
            {
                if (throwAssert)
                {
                    throw new AssertException(message, expected, actual);
                }
            }

            return condition;
        }

        /// 
        /// Basic assert that takes a condition as well as a Message to log on failure.
        /// 
        /// The condition to check
        /// Message to log on failure
        /// expected value
        /// actual value
        /// 
        /// if the assert fails
        protected bool Assert(bool condition, string message, string expected, string actual)
        {
            // Whether a failure throws is decided by the shared Control.s_throwOnAssertFailed
            // setting at call time.
            return Assert(condition, message, expected, actual, Control.s_throwOnAssertFailed);
        }

        #endregion

        /// 
        /// Internal value that represents a NotFound object while searching for properties and attributes
        /// for this method
        /// 
        protected static readonly string NotFound = "NotFound";
    }
}
