/*
 * Holds named constraints as a string-to-string map that is serialized as the data-contract member
 * "ConstraintValues"; adding a name that already exists replaces its value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class DescriptorConstraints
    {
        private Dictionary<string, string> _bag;

        public DescriptorConstraints()
        {
            _bag = new Dictionary<string, string>();
        }

        public string GetValue(string constrain)
        {
            if (_bag.ContainsKey(constrain))
                return _bag[constrain];

            // A missing name gives an empty string rather than an exception, so a caller cannot
            // tell an absent constraint from one stored as empty.
            return string.Empty;
        }

        /// <summary>
        /// Adding an existing name overwrites it, so the last value added wins.
        /// </summary>
        public void Add(string constrain, string value)
        {
            if (!_bag.ContainsKey(constrain))
                _bag.Add(constrain, value);
            else
                _bag[constrain] = value;
        }

        [DataMember(Name = "ConstraintValues")]
        public Dictionary<string, string> ConstaintValues
        {
            get { return _bag; }
            // The private setter is what lets the serializer put the deserialized map back in
            // place.
            private set { _bag = value; }
        }
    }
}
