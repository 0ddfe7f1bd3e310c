using System;
using System.Collections;
using ArtOfTest.Common;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// The DataContract namespace is part of the serialized form; changing it breaks reading
    /// previously saved expressions.
    /// </summary>
    [DataContractAttribute(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    [Serializable]
    public class DummyFindClause : FindClause
    {
        //FYI Intentionally we will not have NATIVE built-in clauses,
        //since these are not cross-browser.
        #region Fields
        static Hashtable _knownTypes;
        /// <summary>
        /// Stays at the enum's default value unless OnParsed recognizes Name.
        /// </summary>
        DummySearchType _dummySearchType;
        /// <summary>
        /// Set only for InnerText clauses; it stays null for every other search type.
        /// </summary>
        private string _nameValue;
        #endregion

        public DummyFindClause() { }

        public DummyFindClause(string clause) : base(clause) { }

        #region Properties

        /// <summary>
        /// Returns the value of the clause when the search type is InnerText.
        /// </summary>
        public string NameValue
        {
            get
            {
                return _nameValue;
            }
        }

        /// <summary>
        /// Returns the Dummy search type.
        /// </summary>
        public DummySearchType DummySearchType { get { return _dummySearchType; } }
        #endregion

        /// <summary>
        /// Since we are not deriving from abstract class ContinerFindClause, we do not have 
        /// enough code to handle the Parsing of names/values.  So we must do our own 
        /// homegrown parsing routine.
        /// </summary>
        public override void OnParsed()
        {
            // we need to initialize our built-ins here because on the designer / serialization scenario
            // the static.ctor dummy is not actually invoked. Since that is a rare thing, we can live with
            // doing a check here and not in the static.ctor as we usually do.
            InitializeKnownTypes();

            // Native is not a known type. It's not cross-browser.            
            if (_knownTypes.ContainsKey(Name.ToLowerInvariant()))
            {
                // Case-insensitive parse, matching the lowercase lookup above.
                _dummySearchType = (DummySearchType)Enum.Parse(typeof(DummySearchType), Name, true);

                if (_dummySearchType == DummySearchType.InnerText)
                {
                    _nameValue = Value;
                }
            }
        }

        /// <summary>
        /// Matching is not supported by this clause.
        /// </summary>
        public override bool Match(ITargetElement element)
        {
            return Match(element, null);
        }

        /// <summary>
        /// Every Match overload and ExtractValue throw, so this clause only carries parsed data.
        /// </summary>
        public override bool Match(ITargetElement element, ITargetElement startElement)
        {
            throw new Exception("Not supported method");
        }

        /// <summary>
        /// Lazily builds the lowercase set of DummySearchType names once per process; the value 1
        /// is only a placeholder.
        /// </summary>
        private void InitializeKnownTypes()
        {
            if (_knownTypes == null)
            {
                _knownTypes = new Hashtable();
                foreach (string help in Enum.GetNames(typeof(DummySearchType)))
                {
                    _knownTypes.Add(help.ToLowerInvariant(), 1);
                }
            }
        }

        public override string ExtractValue(string searchType, ITargetElement element)
        {
            throw new Exception("Not supported method");
        }
    }
}
