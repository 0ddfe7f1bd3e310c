/*
 * Splits one find clause of the form name=value into a name, a value and a comparison type, which
 * the first character of the value selects, and then lets a subclass react through OnParsed.
 * Parsing happens only through the Clause setter, and that setter re-parses only when the text
 * changes. Both the string constructor and a data contract deserializer writing the Clause member
 * go through it. Subclasses decide how Match tests an element and what ExtractValue returns.
 * IsHierarchical and Priority are plain settable values that FindExpression and TreeCrawler read
 * to route and order clauses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Reflection;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Holds an expression that can validate a string
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public abstract class FindClause
    {
        /// <summary>
        /// Holds Exact, the enum's zero value, until Parse assigns a type.
        /// </summary>
        private FindCompareType _compareType;
        private string _name;
        private string _value;
        private string _clause;
        private bool _isHierarchical;
        private int _priority;

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public FindClause()
        {
        }

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="clause">Clause used to create the find expression</param>
        public FindClause(string clause)
            : this()
        {
            // A clause with no '=' makes this assignment throw ArgumentException. A null clause on
            // a new instance parses nothing, because the setter sees no change.
            this.Clause = clause;
        }

        #endregion

        #region Public Api


        /// <summary>
        /// Gets how this clause is represented in expression
        /// </summary>
        [DataMember(Name=@"Clause")]
        public string Clause
        {
            get { return _clause; }
            set
            {
                // Assigning the same text again neither re-parses nor calls OnParsed a second
                // time.
                if (_clause != value)
                {
                    _clause = value;
                    // _clause is assigned first, so Clause already returns the new text while
                    // Parse and OnParsed run.
                    Parse(_clause);
                }
            }
        }

        /// <summary>
        /// Gets the name
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the value
        /// </summary>
        public string Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Parse never sets this flag. FindExpression.Initialize reads it to track a chain's root
        /// clause, and TreeCrawler sends the first hierarchical clause of a chain to
        /// FindUsingHierarchicalClause.
        /// </summary>
        public bool IsHierarchical
        {
            get
            {
                return _isHierarchical;
            }
            set
            {
                _isHierarchical = value;
            }
        }

        /// <summary>
        /// FindExpression.OrderByPriority sorts clauses ascending by this value within each chain,
        /// so lower values are matched first.
        /// </summary>
        public int Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                _priority = value;
            }
        }

        public FindCompareType CompareType
        {
            get { return _compareType; }
        }

        /// <summary>
        /// Runs at the end of every successful Parse, after name, value and comparison type are
        /// set.
        /// </summary>
        public abstract void OnParsed();

        public abstract bool Match(ITargetElement element);

        public abstract string ExtractValue(string searchType, ITargetElement element);

        #endregion

        #region Overrides


        #endregion

        #region Private Methods

        private void Parse(string clause)
        {
            // The split uses the first '=' only, so later ones stay in the value. For example,
            // "href=~a=b" gives name "href", type Contains and value "a=b".
            Int32 equalAt = clause.IndexOf('=', 0);
            // A clause with no '=' reaches the throw below. "=x" is accepted, with an empty name.
            if (equalAt != -1 && equalAt < clause.Length)
            {
                // Only the name is trimmed. Spaces after '=' stay part of the value.
                _name = clause.Substring(0, equalAt).Trim();
                _value = clause.Substring(equalAt + 1);


                bool stripSpecialChar = false;
                if (!String.IsNullOrEmpty(_value))
                {
                    // A leading quote (Escape) yields Exact and is removed, so a value can begin
                    // with a special character. For example, "text='~x" is an Exact match on "~x".
                    switch (_value[0])
                    {
                        case FindSpecialChars.Contains:
                            {
                                stripSpecialChar = true;
                                _compareType = FindCompareType.Contains;
                                break;
                            }
                        case FindSpecialChars.EndsWith:
                            {
                                stripSpecialChar = true;
                                _compareType = FindCompareType.EndsWith;
                                break;
                            }
                        case FindSpecialChars.NotContain:
                            {
                                stripSpecialChar = true;
                                _compareType = FindCompareType.NotContain;
                                break;
                            }
                        case FindSpecialChars.RegEx:
                            {
                                stripSpecialChar = true;
                                _compareType = FindCompareType.RegEx;
                                break;
                            }
                        case FindSpecialChars.Missing:
                            {
                                stripSpecialChar = true;
                                _compareType = FindCompareType.Missing;
                                break;
                            }
                        case FindSpecialChars.Exists:
                            {
                                stripSpecialChar = true;
                                _compareType = FindCompareType.Exists;
                                break;
                            }
                        case FindSpecialChars.StartsWith:
                            {
                                stripSpecialChar = true;
                                _compareType = FindCompareType.StartsWith;
                                break;
                            }
                        case FindSpecialChars.Escape:
                            {
                                stripSpecialChar = true;
                                _compareType = FindCompareType.Exact;
                                break;
                            }
                        // Any other first character is kept as part of an Exact value.
                        default:
                            {
                                _compareType = FindCompareType.Exact;
                                break;
                            }
                    }

                    if (stripSpecialChar)
                    {
                        // Only one prefix character is removed: "~~a" becomes Contains with value
                        // "~a".
                        _value = _value.Remove(0, 1);
                    }
                    // Text after '-' or '+' is dropped. For example, "id=+abc" is Exists with an
                    // empty value.
                    if ((_compareType == FindCompareType.Missing) || (_compareType == FindCompareType.Exists))
                    {
                        _value = String.Empty;
                    }
                }
                else
                {
                    // "name=" parses as an Exact comparison against an empty value.
                    _compareType = FindCompareType.Exact;
                    _value = String.Empty;
                }
                OnParsed();
            }
            else
            {
                throw new ArgumentException(String.Format("Invalid expression '{0}'",clause));
            }
        }

        /// <summary>
        /// Produces text such as "[href 'Contains' a=b]". FindExpression.ToString joins these with
        /// AND and THEN.
        /// </summary>
        public override string ToString()
        {
            return String.Format("[{0} '{1}' {2}]",_name, _compareType, _value);
        }

        #endregion

        #region Char/Compare Types

        /// <summary>
        /// Gives the prefix character that Parse reads for each type. Exact, and any value not
        /// listed, gives '='. Parse does not read '=' as a prefix.
        /// </summary>
        public static char GetSpecialCharForCompareType(FindCompareType compareType)
        {
            switch (compareType)
            {
                case FindCompareType.Contains:
                    return FindSpecialChars.Contains;
                case FindCompareType.EndsWith:
                    return FindSpecialChars.EndsWith;
                case FindCompareType.NotContain:
                    return FindSpecialChars.NotContain;
                case FindCompareType.RegEx:
                    return FindSpecialChars.RegEx;
                case FindCompareType.Exists:
                    return FindSpecialChars.Exists;
                case FindCompareType.Missing:
                    return FindSpecialChars.Missing;
                case FindCompareType.StartsWith:
                    return FindSpecialChars.StartsWith;
                case FindCompareType.Exact:
                default:
                    return FindSpecialChars.Equal;
            }
        }

        #endregion
    }
}
