/*
 * Provides small mutable holders for one to four values of independent generic types, with
 * value-based equality, hashing and text formatting. Each arity is a separate class whose fields
 * are set by the constructor and can be reassigned later through property setters. Equals compares
 * components by position: two null components count as equal, and a null paired with a non-null
 * counts as unequal. GetHashCode is built from the components' own hash codes, reading the current
 * field values. A tuple that is changed after being placed in a hash-based collection is therefore
 * looked up under a different hash.
 */
using System;
using System.Linq;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Holds a single value; unlike a read-only tuple, First can be reassigned after construction.
    /// </summary>
    internal class MutableTuple<T>
    {
        private T _first;

        public MutableTuple(T first)
        {
            _first = first;
        }

        public T First
        {
            get
            {
                return _first;
            }
            set
            {
                _first = value;
            }
        }

        /// <summary>
        /// Returns false for null or for any object that is not a MutableTuple&lt;T&gt; with the
        /// same type argument. Example: (null) vs (null) is true, (null) vs (5) is false, and (5)
        /// vs (5) defers to 5.Equals(5).
        /// </summary>
        public override bool Equals(object obj)
        {
            // if other type is not one of these, cannot compare with this
            var other = obj as MutableTuple<T>;
            if (other == null)
            {
                return false;
            }

            if (this.First == null && other.First != null)
            {
                return false;
            }

            // this First is not null, make delegating call to object's Equals
            if (this.First != null)
            {
                // The component type's own Equals decides, including the case where other.First is
                // null.
                return this.First.Equals(other.First);
            }

            // both First variables are null, so they are equal
            return true;
        }

        /// <summary>
        /// A null component hashes to 0, consistent with Equals treating two nulls as equal.
        /// </summary>
        public override int GetHashCode()
        {
            return this.First == null ? 0 : this.First.GetHashCode();
        }

        public override string ToString()
        {
            // string.Format renders a null component as an empty string, so a null First prints as
            // "()".
            return string.Format("({0})", this.First);
        }
    }

    /// <summary>
    /// Holds two values of independent types, each replaceable through its property.
    /// </summary>
    internal class MutableTuple<T1, T2>
    {
        private T1 _first;
        private T2 _second;

        public MutableTuple(T1 first, T2 second)
        {
            _first = first;
            _second = second;
        }

        public T1 First
        {
            get
            {
                return _first;
            }
            set
            {
                _first = value;
            }
        }

        public T2 Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
            }
        }

        /// <summary>
        /// Works in two passes. First, a null component in this tuple facing a non-null one in the
        /// other returns false. Then values are compared, and the last component's result is
        /// returned only if the earlier ones matched.
        /// </summary>
        public override bool Equals(object obj)
        {
            // if other type is not one of these, cannot compare with this
            var other = obj as MutableTuple<T1, T2>;
            if (other == null)
            {
                return false;
            }

            if (this.First == null && other.First != null)
            {
                return false;
            }

            if (this.Second == null && other.Second != null)
            {
                return false;
            }

            // If First is null here, other.First must also be null, because the guard above
            // already rejected null against non-null.
            bool firstsAreEqual = this.First == null || this.First.Equals(other.First);

            if (firstsAreEqual)
            {
                // Two null Seconds count as equal; otherwise Second.Equals decides.
                return this.Second != null ? this.Second.Equals(other.Second) : true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            int hashCode1 = this.First == null ? 0 : this.First.GetHashCode();
            int hashCode2 = this.Second == null ? 0 : this.Second.GetHashCode();

            // Joins the decimal text of both component hashes and hashes that string. Example:
            // hashes 12 and 3 give "123", the same text as 1 and 23, so those two pairs share a
            // hash code. A negative component hash adds a minus sign to the text.
            return (hashCode1.ToString() + hashCode2.ToString()).GetHashCode();
        }

        public override string ToString()
        {
            // Null components appear as empty text, so a tuple of null and 5 prints "(, 5)".
            return string.Format("({0}, {1})", this.First, this.Second);
        }
    }

    /// <summary>
    /// Three-value version with the same equality, hashing and formatting rules as the two-value
    /// class.
    /// </summary>
    internal class MutableTuple<T1, T2, T3>
    {
        private T1 _first;
        private T2 _second;
        private T3 _third;

        public MutableTuple(T1 first, T2 second, T3 third)
        {
            _first = first;
            _second = second;
            _third = third;
        }

        public T1 First
        {
            get
            {
                return _first;
            }
            set
            {
                _first = value;
            }
        }

        public T2 Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
            }
        }

        public T3 Third
        {
            get
            {
                return _third;
            }
            set
            {
                _third = value;
            }
        }

        /// <summary>
        /// All three null-against-non-null guards run before any value comparison, so the Equals
        /// calls below never see a null receiver.
        /// </summary>
        public override bool Equals(object obj)
        {
            // if other type is not one of these, cannot compare with this
            var other = obj as MutableTuple<T1, T2, T3>;
            if (other == null)
            {
                return false;
            }

            if (this.First == null && other.First != null)
            {
                return false;
            }

            if (this.Second == null && other.Second != null)
            {
                return false;
            }

            if (this.Third == null && other.Third != null)
            {
                return false;
            }

            // Both flags are computed before being checked, so Second.Equals runs even when the
            // Firsts differ.
            bool firstsAreEqual = this.First == null || this.First.Equals(other.First);
            bool secondsAreEqual = this.Second == null || this.Second.Equals(other.Second);

            if (firstsAreEqual && secondsAreEqual)
            {
                return this.Third != null ? this.Third.Equals(other.Third) : true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            int hashCode1 = this.First == null ? 0 : this.First.GetHashCode();
            int hashCode2 = this.Second == null ? 0 : this.Second.GetHashCode();
            int hashCode3 = this.Third == null ? 0 : this.Third.GetHashCode();

            // Example: hashes 1, 2 and 3 give the string "123", which is then hashed. Any split of
            // the same digits, such as 12, 3 and a hash written as "", cannot occur because each
            // component contributes at least one digit, yet 1, 23 and 4 still matches 12, 3 and 4.
            return (hashCode1.ToString() + hashCode2.ToString() + hashCode3.ToString()).GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", this.First, this.Second, this.Third);
        }
    }

    /// <summary>
    /// Four-value version following the same rules as the smaller arities.
    /// </summary>
    internal class MutableTuple<T1, T2, T3, T4>
    {
        private T1 _first;
        private T2 _second;
        private T3 _third;
        private T4 _fourth;

        public MutableTuple(T1 first, T2 second, T3 third, T4 fourth)
        {
            _first = first;
            _second = second;
            _third = third;
            _fourth = fourth;
        }

        public T1 First
        {
            get
            {
                return _first;
            }
            set
            {
                _first = value;
            }
        }

        public T2 Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
            }
        }

        public T3 Third
        {
            get
            {
                return _third;
            }
            set
            {
                _third = value;
            }
        }

        public T4 Fourth
        {
            get
            {
                return _fourth;
            }
            set
            {
                _fourth = value;
            }
        }

        /// <summary>
        /// Rejects objects that are not MutableTuple&lt;T1, T2, T3, T4&gt; with identical type
        /// arguments, then applies the four null guards before comparing values.
        /// </summary>
        public override bool Equals(object obj)
        {
            // if other type is not one of these, cannot compare with this
            var other = obj as MutableTuple<T1, T2, T3, T4>;
            if (other == null)
            {
                return false;
            }

            if (this.First == null && other.First != null)
            {
                return false;
            }

            if (this.Second == null && other.Second != null)
            {
                return false;
            }

            if (this.Third == null && other.Third != null)
            {
                return false;
            }

            if (this.Fourth == null && other.Fourth != null)
            {
                return false;
            }

            // The first three components are compared up front; Fourth is compared only if all
            // three match.
            bool firstsAreEqual = this.First == null || this.First.Equals(other.First);
            bool secondsAreEqual = this.Second == null || this.Second.Equals(other.Second);
            bool thirdsAreEqual = this.Third == null || this.Third.Equals(other.Third);

            if (firstsAreEqual && secondsAreEqual && thirdsAreEqual)
            {
                return this.Fourth != null ? this.Fourth.Equals(other.Fourth) : true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            int hashCode1 = this.First == null ? 0 : this.First.GetHashCode();
            int hashCode2 = this.Second == null ? 0 : this.Second.GetHashCode();
            int hashCode3 = this.Third == null ? 0 : this.Third.GetHashCode();
            int hashCode4 = this.Fourth == null ? 0 : this.Fourth.GetHashCode();

            // Concatenates four decimal hash strings before hashing, so the text grows with the
            // number of digits in each component hash.
            return (hashCode1.ToString() + hashCode2.ToString() + hashCode3.ToString() + hashCode4.ToString()).GetHashCode();
        }

        public override string ToString()
        {
            // Shows the components in constructor order; null components print as empty text.
            return string.Format("({0}, {1}, {2}, {3})", this.First, this.Second, this.Third, this.Fourth);
        }
    }
}
