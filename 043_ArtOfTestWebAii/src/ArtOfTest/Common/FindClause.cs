/*
 * Parses a find expression of the form name=value into a name, a value and a compare type. An
 * optional leading symbol on the value picks the kind of comparison. Setting Clause runs Parse,
 * which fills the name, value and compare-type fields and then calls the abstract OnParsed so a
 * subclass can build its matching state from them. Subclasses supply the actual matching and value
 * extraction. GetSpecialCharForCompareType maps a compare type back to its symbol.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Represents a single clause with a specific FindType, 
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public abstract class FindClause
    {
        public FindClause()
        {
        }

        /// <summary>
        /// Represents a single clause with a specific FindType, 
        /// </summary>
        public FindClause(string clause)
            : this()
        {
            // Goes through the Clause setter, so passing an expression with no '=' makes this
            // constructor throw ArgumentException.
            this.Clause = clause;
        }

        /// <summary>
        /// The clause
        /// </summary>
        [DataMember(Name = "Clause")]
        public string Clause
        {
            get
            {
                return _clause;
            }
            set
            {
                // Parsing only runs when the text changes, so assigning the same clause again does
                // not call OnParsed a second time.
                if (_clause != value)
                {
                    _clause = value;
                    //Update the name, value and compare type
                    Parse(_clause);
                }
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// Stored as set; Parse never reads or changes this flag.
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
        /// Stored as set; Parse never reads or changes the priority.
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
            get
            {
                return _compareType;
            }
        }

        /// <summary>
        /// Splits at the first '=' only, so href=a=b gives name href and value a=b. The name is
        /// trimmed but the value is kept as written, so id= x yields the value " x" with its
        /// leading space.
        /// </summary>
        private void Parse(string clause)
        {
            // Parse the clause.
            // The name and the value are separated by the first '=' character          

            int index = clause.IndexOf('=', 0);
            if (index != -1 && index < clause.Length)
            {
                _name = clause.Substring(0, index).Trim();
                _value = clause.Substring(index + 1);

                bool specialCharFound = false;

                //if the string is empty, then match to "" OR null
                //which is much different than "no clause"
                if (!string.IsNullOrEmpty(_value))
                {
                    // Only the first character of the value is inspected. For example, class=~btn
                    // gives Contains with value btn, while text=hello gives Exact with value
                    // hello.
                    switch (_value[0])
                    {
                        case '~':

                            specialCharFound = true;
                            _compareType = FindCompareType.Contains;
                            break;

                        case '!':

                            specialCharFound = true;
                            _compareType = FindCompareType.NotContain;
                            break;

                        case '?':

                            specialCharFound = true;
                            _compareType = FindCompareType.EndsWith;
                            break;

                        case '^':

                            specialCharFound = true;
                            _compareType = FindCompareType.StartsWith;
                            break;

                        case '#':

                            specialCharFound = true;
                            _compareType = FindCompareType.RegEx;
                            break;

                        case '-':

                            specialCharFound = true;
                            _compareType = FindCompareType.Missing;
                            break;

                        case '+':

                            specialCharFound = true;
                            _compareType = FindCompareType.Exists;
                            break;

                        // A leading quote forces Exact and is stripped, so a value that really
                        // begins with a symbol can be matched literally: text='~5 gives Exact with
                        // value ~5.
                        case '\'':

                            specialCharFound = true;
                            _compareType = FindCompareType.Exact;
                            break;

                        default:

                            _compareType = FindCompareType.Exact;
                            break;
                    }
                    // Only a recognised symbol is removed; a value that takes the default branch
                    // keeps its first character.
                    if (specialCharFound)
                        // remove first charecter
                        _value = _value.Remove(0, 1);
                }
                else
                {
                    _compareType = FindCompareType.Exact;
                    _value = string.Empty;
                }

                // Called only on this branch, after name, value and compare type have all been
                // assigned.
                OnParsed();
            }
            else
            {
                // Any clause without an '=' is rejected here.
                throw new ArgumentException(string.Format("Invalid expression '{0}'", clause));
            }
        }

        /// <summary>
        /// For example, the clause id=~foo renders as [id 'Contains' foo].
        /// </summary>
        public override string ToString()
        {
            return string.Format("[{0} '{1}' {2}]", _name, _compareType, _value);
        }

        /// <summary>
        /// Replaces the parsed value without touching Clause or CompareType, so Clause may no
        /// longer agree with Value afterwards.
        /// </summary>
        internal void SetValue(string value)
        {
            _value = value;
        }

        /// <summary>
        /// Returns the same symbols Parse strips for the symbolic types. Exact, and any type not
        /// listed, gives '=' rather than the quote prefix that Parse also reads as Exact.
        /// </summary>
        public static char GetSpecialCharForCompareType(FindCompareType compareType)
        {
            switch (compareType)
            {
                case FindCompareType.Contains:
                    return '~';
                case FindCompareType.EndsWith:
                    return '?';
                case FindCompareType.NotContain:
                    return '!';
                case FindCompareType.RegEx:
                    return '#';
                case FindCompareType.Exists:
                    return '+';
                case FindCompareType.Missing:
                    return '-';
                case FindCompareType.StartsWith:
                    return '^';
                case FindCompareType.Exact:
                default:
                    return '=';
            }
        }

        /// <summary>
        /// Runs at the end of every successful Parse, once Name, Value and CompareType hold the new
        /// results.
        /// </summary>
        public abstract void OnParsed();
        public abstract bool Match(ITargetElement element);
        public abstract bool Match(ITargetElement element, ITargetElement startElement);
        public abstract string ExtractValue(string searchType, ITargetElement element);

        FindCompareType _compareType;
        string _name;
        string _value;
        string _clause;
        bool _isHierarchical;

        #region Priority Class
        int _priority;

        #endregion

    }
}
