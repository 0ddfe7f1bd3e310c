namespace ArtOfTest.Common
{
    /// <summary>
    /// Utility class that holds a tuple of elements like Tuple<> but unlike Tuple<> 
    /// fields of this class are mutable 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class MutableTuple<T>
    {
        /// <summary>
        /// Mutable field
        /// </summary>
        private T _first;

        /// <summary>
        /// Ctor 
        /// </summary>
        /// <param name="first"></param>
        public MutableTuple(T first)
        {
            // The value is stored as given, so a null First is allowed and is handled by Equals,
            // GetHashCode and ToString.
            this._first = first;
        }

        /// <summary>
        /// First Item
        /// </summary>
        public T First
        {
            // The setter lets callers change the item in place, which Tuple<T> does not allow. If
            // this tuple is a key in a hash-based collection, changing First changes its hash code
            // and the entry may no longer be found.
            set
            {
                this._first = value;
            }

            get
            {
                return this._first;
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            // The cast to the exact closed type means a tuple with a different type argument, or
            // any other type, always compares unequal, even if the stored values would match.
            var second = obj as MutableTuple<T>;
            if (second == null)
            {
                return false;
            }

            // A null First equals only another null First. This check handles the case where only
            // this side is null.
            if (this.First == null && second.First != null)
            {
                return false;
            }

            // When this side is non-null, the element's own Equals decides, so a null on the other
            // side is left to that method.
            if (this.First != null)
            {
                return this.First.Equals(second.First);
            }
            
            return true;
        }

        public override int GetHashCode()
        {
            // A null item hashes to 0, so two tuples holding null get the same hash, which matches
            // Equals treating them as equal.
            return (this.First == null) ? 0 : this.First.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // string.Format writes a null First as an empty string, so a tuple holding null prints
            // as "()".
            return string.Format("({0})", this.First);
        }
    }

    /// <summary>
    /// Utility class that holds a tuple of elements like Tuple<> but unlike Tuple<> 
    /// fields of this class are mutable 
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    internal class MutableTuple<T1, T2>
    {
        /// <summary>
        /// Mutable field
        /// </summary>
        private T1 _first;

        /// <summary>
        /// Mutable field
        /// </summary>
        private T2 _second;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        public MutableTuple(T1 first, T2 second)
        {
            // Both items are stored as given; either may be null.
            this._first = first;
            this._second = second;
        }

        /// <summary>
        /// First item
        /// </summary>
        public T1 First
        {
            // Items can be replaced after construction. Changing one while the tuple is a key in a
            // hash-based collection changes its hash code.
            set
            {
                this._first = value;
            }

            get
            {
                return this._first;
            }
        }

        /// <summary>
        /// Second item
        /// </summary>
        public T2 Second
        {
            set
            {
                this._second = value;
            }

            get
            {
                return this._second;
            }
        }

        public override bool Equals(object obj)
        {
            // Only an instance of exactly MutableTuple<T1, T2> can be equal; anything else,
            // including null, falls through to false.
            var second = obj as MutableTuple<T1, T2>;
            if (second != null)
            {
                // The two null checks run first so that the comparisons below never call Equals on
                // a null item. Null on this side equals only null on the other side.
                if (this.First == null && second.First != null)
                {
                    return false;
                }

                if (this.Second == null && second.Second != null)
                {
                    return false;
                }

                // A null First reaches this point only when the other First is also null, so the
                // pair counts as equal and the Second items are compared next.
                if (this.First == null || this.First.Equals(second.First))
                {
                    if (this.Second != null)
                    {
                        return this.Second.Equals(second.Second);
                    }

                    return true;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Each item hash, with 0 standing for null, is concatenated as decimal text and the
            // string is hashed. For example, 12 and 3 give "123". Equal tuples produce the same
            // text and so the same hash.
            int hash1 = (this.First == null) ? 0 : this.First.GetHashCode();
            int hash2 = (this.Second == null) ? 0 : this.Second.GetHashCode();
            return (hash1.ToString() + hash2.ToString()).GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Null items print as empty text, so (null, 5) prints as "(, 5)".
            return string.Format("({0}, {1})", this.First, this.Second);
        }
    }

    /// <summary>
    /// Utility class that holds a tuple of elements like Tuple<> but unlike Tuple<> 
    /// fields of this class are mutable 
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="T3"></typeparam>
    internal class MutableTuple<T1, T2, T3>
    {
        /// <summary>
        /// Mutable field
        /// </summary>
        private T1 _first;

        /// <summary>
        /// Mutable field
        /// </summary>
        private T2 _second;

        /// <summary>
        /// Mutable field
        /// </summary>
        private T3 _third;

        /// <summary>
        /// Ctor
        /// </summary>
        public MutableTuple(T1 first, T2 second, T3 third)
        {
            // All three items are stored as given; any of them may be null.
            this._first = first;
            this._second = second;
            this._third = third;
        }

        /// <summary>
        /// First item
        /// </summary>
        public T1 First
        {
            set
            {
                this._first = value;
            }

            get
            {
                return this._first;
            }
        }

        /// <summary>
        /// Second item
        /// </summary>
        public T2 Second
        {
            set
            {
                this._second = value;
            }

            get
            {
                return this._second;
            }
        }

        /// <summary>
        /// Third item
        /// </summary>
        public T3 Third
        {
            set
            {
                this._third = value;
            }

            get
            {
                return this._third;
            }
        }

        public override bool Equals(object obj)
        {
            // The comparison requires exactly MutableTuple<T1, T2, T3>; any other type or null
            // gives false.
            var second = obj as MutableTuple<T1, T2, T3>;
            if (second != null)
            {
                // These checks run before any Equals call on an item. Each null item on this side
                // equals only a null item in the same position on the other side.
                if (this.First == null && second.First != null)
                {
                    return false;
                }

                if (this.Second == null && second.Second != null)
                {
                    return false;
                }

                if (this.Third == null && second.Third != null)
                {
                    return false;
                }

                // The items are compared in order: First, then Second, then Third. The first
                // mismatch falls through to false.
                if (this.First == null || this.First.Equals(second.First))
                {
                    if (this.Second == null || this.Second.Equals(second.Second))
                    {
                        if (this.Third != null)
                        {
                            return this.Third.Equals(second.Third);
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // The hash follows the same scheme as the two-item tuple. With item hashes 1, 0 and 7,
            // the hashed text is "107".
            int hash1 = (this.First == null) ? 0 : this.First.GetHashCode();
            int hash2 = (this.Second == null) ? 0 : this.Second.GetHashCode();
            int hash3 = (this.Third == null) ? 0 : this.Third.GetHashCode();
            return (hash1.ToString() + hash2.ToString() + hash3.ToString()).GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", this.First, this.Second, this.Third);
        }
    }

    /// <summary>
    /// Utility class that holds a tuple of elements like Tuple<> but unlike Tuple<> 
    /// fields of this class are mutable 
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="T2"></typeparam>
    /// <typeparam name="T3"></typeparam>
    /// <typeparam name="T4"></typeparam>
    internal class MutableTuple<T1, T2, T3, T4>
    {
        /// <summary>
        /// Mutable field
        /// </summary>
        private T1 _first;

        /// <summary>
        /// Mutable field
        /// </summary>
        private T2 _second;

        /// <summary>
        /// Mutable field
        /// </summary>
        private T3 _third;

        /// <summary>
        /// Mutable field
        /// </summary>
        private T4 _fourth;

        /// <summary>
        /// Ctor
        /// </summary>
        public MutableTuple(T1 first, T2 second, T3 third, T4 fourth)
        {
            // All four items are stored as given; any of them may be null.
            this._first = first;
            this._second = second;
            this._third = third;
            this._fourth = fourth;
        }

        /// <summary>
        /// First item
        /// </summary>
        public T1 First
        {
            set
            {
                this._first = value;
            }

            get
            {
                return this._first;
            }
        }

        /// <summary>
        /// Second item
        /// </summary>
        public T2 Second
        {
            set
            {
                this._second = value;
            }

            get
            {
                return this._second;
            }
        }

        /// <summary>
        /// Third item
        /// </summary>
        public T3 Third
        {
            set
            {
                this._third = value;
            }

            get
            {
                return this._third;
            }
        }

        /// <summary>
        /// fourth item
        /// </summary>
        public T4 Fourth
        {
            set
            {
                this._fourth = value;
            }

            get
            {
                return this._fourth;
            }
        }

        public override bool Equals(object obj)
        {
            // The comparison requires exactly MutableTuple<T1, T2, T3, T4>; any other type or null
            // gives false.
            var second = obj as MutableTuple<T1, T2, T3, T4>;
            if (second != null)
            {
                // These checks make sure no item's Equals is called on null. A null in any
                // position equals only a null in the same position.
                if (this.First == null && second.First != null)
                {
                    return false;
                }

                if (this.Second == null && second.Second != null)
                {
                    return false;
                }

                if (this.Third == null && second.Third != null)
                {
                    return false;
                }

                if (this.Fourth == null && second.Fourth != null)
                {
                    return false;
                }

                // Each level compares one item in order; a mismatch at any level falls through to
                // false.
                if (this.First == null || this.First.Equals(second.First))
                {
                    if (this.Second == null || this.Second.Equals(second.Second))
                    {
                        if (this.Third == null || this.Third.Equals(second.Third))
                        {
                            if (this.Fourth != null)
                            {
                                return this.Fourth.Equals(second.Fourth);
                            }

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Item hashes, with 0 for null, are joined as decimal text before hashing. For
            // example, -5, 0, 2 and 9 give "-5029".
            int hash1 = (this.First == null) ? 0 : this.First.GetHashCode();
            int hash2 = (this.Second == null) ? 0 : this.Second.GetHashCode();
            int hash3 = (this.Third == null) ? 0 : this.Third.GetHashCode();
            int hash4 = (this.Fourth == null) ? 0 : this.Fourth.GetHashCode();
            return (hash1.ToString() + hash2.ToString() + hash3.ToString() + hash4.ToString()).GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return string.Format("({0}, {1}, {2}, {3})", this.First, this.Second, this.Third, this.Fourth);
        }
    }
}
