/*
 * Value-like holders for one to four elements of possibly different types, each with a read-write
 * property per element. Equals compares element by element, treating two nulls as equal and a null
 * against a value as unequal. GetHashCode maps a null element to 0 and, for two or more elements,
 * joins the decimal element hashes into a string and hashes that string. ToString prints the
 * elements in parentheses. Since the properties can be set, changing one after the tuple is used
 * as a dictionary or set key changes its hash.
 */
using System;

namespace ArtOfTest.Common
{
    internal class Tuple<T>
    {
        private T _first;

        public Tuple(T first)
        {
            _first = first;
        }

        public T First
        {
            get { return _first; }
            set { _first = value; }
        }

        public override bool Equals(object obj)
        {
            // as gives null for a null argument or for an object that is not a Tuple<T>, which
            // returns false below.
            Tuple<T> other = obj as Tuple<T>;

            if (other == null)
                return false;

            if (this.First == null && other.First != null)
                return false;

            // Here a null First means other.First is null too, so the two are equal; otherwise the
            // element's own Equals decides, including against a null other.First.
            return this.First == null ? true : this.First.Equals(other.First);
        }

        public override int GetHashCode()
        {
            // Like the larger tuples, a null First hashes to 0.
            return this.First == null ? 0 : this.First.GetHashCode();
        }

        public override string ToString()
        {
            // Format calls ToString on the element, and a null element prints as empty, giving
            // "()".
            return string.Format("({0})", this.First);
        }
    }

    internal class Tuple<T1, T2>
    {
        private T1 _first;
        private T2 _second;

        public Tuple(T1 first, T2 second)
        {
            _first = first;
            _second = second;
        }

        public T1 First
        {
            get { return _first; }
            set { _first = value; }
        }

        public T2 Second
        {
            get { return _second; }
            set { _second = value; }
        }

        public override bool Equals(object obj)
        {
            Tuple<T1, T2> other = obj as Tuple<T1, T2>;

            if (other == null)
                return false;

            // A null on this side with a value on the other fails at once; the reverse case is
            // left to the element's Equals in the final expression.
            if (this.First == null && other.First != null)
                return false;

            if (this.Second == null && other.Second != null)
                return false;

            // Each clause passes for a null element, because the checks above have already shown
            // the other side is also null.
            return (this.First == null || this.First.Equals(other.First)) && (this.Second == null || this.Second.Equals(other.Second));
        }

        public override int GetHashCode()
        {
            int f = this.First == null ? 0 : this.First.GetHashCode();
            int s = this.Second == null ? 0 : this.Second.GetHashCode();
            // Example: element hashes 12 and 345 join to "12345", and 123 and 45 join to the same
            // string and so hash alike, while equal tuples give equal strings as long as the
            // element types hash consistently with Equals.
            return (f.ToString() + s.ToString()).GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("({0}, {1})", this.First, this.Second);
        }
    }

    internal class Tuple<T1, T2, T3>
    {
        private T1 _first;
        private T2 _second;
        private T3 _third;

        public Tuple(T1 first, T2 second, T3 third)
        {
            _first = first;
            _second = second;
            _third = third;
        }

        public T1 First
        {
            get { return _first; }
            set { _first = value; }
        }

        public T2 Second
        {
            get { return _second; }
            set { _second = value; }
        }

        public T3 Third
        {
            get { return _third; }
            set { _third = value; }
        }

        public override bool Equals(object obj)
        {
            Tuple<T1, T2, T3> other = obj as Tuple<T1, T2, T3>;

            if (other == null)
                return false;

            if (this.First == null && other.First != null)
                return false;

            if (this.Second == null && other.Second != null)
                return false;

            if (this.Third == null && other.Third != null)
                return false;

            // Same pattern as the pair: nulls are checked first, then each non-null element is
            // compared with its own Equals, stopping at the first mismatch.
            return (this.First == null || this.First.Equals(other.First)) && (this.Second == null || this.Second.Equals(other.Second)) && (this.Third == null || this.Third.Equals(other.Third));
        }

        public override int GetHashCode()
        {
            int f = this.First == null ? 0 : this.First.GetHashCode();
            int s = this.Second == null ? 0 : this.Second.GetHashCode();
            int t = this.Third == null ? 0 : this.Third.GetHashCode();

            // A negative hash keeps its minus sign in the joined string, so hashes -5, 7 and 0
            // give "-570".
            return (f.ToString() + s.ToString() + t.ToString()).GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", this.First, this.Second, this.Third);
        }
    }

    internal class Tuple<T1, T2, T3, T4>
    {
        private T1 _first;
        private T2 _second;
        private T3 _third;
        private T4 _fourth;

        public Tuple(T1 first, T2 second, T3 third, T4 fourth)
        {
            _first = first;
            _second = second;
            _third = third;
            _fourth = fourth;
        }

        public T1 First
        {
            get { return _first; }
            set { _first = value; }
        }

        public T2 Second
        {
            get { return _second; }
            set { _second = value; }
        }

        public T3 Third
        {
            get { return _third; }
            set { _third = value; }
        }

        public T4 Fourth
        {
            get { return _fourth; }
            set { _fourth = value; }
        }

        public override bool Equals(object obj)
        {
            Tuple<T1, T2, T3, T4> other = obj as Tuple<T1, T2, T3, T4>;

            if (other == null)
                return false;

            if (this.First == null && other.First != null)
                return false;

            if (this.Second == null && other.Second != null)
                return false;

            if (this.Third == null && other.Third != null)
                return false;

            if (this.Fourth == null && other.Fourth != null)
                return false;

            // All four elements must match; && stops at the first one that does not.
            return (this.First == null || this.First.Equals(other.First)) && (this.Second == null || this.Second.Equals(other.Second)) && (this.Third == null || this.Third.Equals(other.Third)) && (this.Fourth == null || this.Fourth.Equals(other.Fourth));
        }

        public override int GetHashCode()
        {
            int f = this.First == null ? 0 : this.First.GetHashCode();
            int s = this.Second == null ? 0 : this.Second.GetHashCode();
            int t = this.Third == null ? 0 : this.Third.GetHashCode();
            int fo = this.Fourth == null ? 0 : this.Fourth.GetHashCode();

            // The four hashes are joined in order, so swapping two element values usually changes
            // the result: 1, 2, 3, 4 gives "1234" while 2, 1, 3, 4 gives "2134".
            return (f.ToString() + s.ToString() + t.ToString() + fo.ToString()).GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2}, {3})", this.First, this.Second, this.Third, this.Fourth);
        }
    }
}
