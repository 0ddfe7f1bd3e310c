using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// One option chosen in a drop down or list box, by all three ways a step can select it again:
    /// its index, its text and its value. The list box step keeps a list of them in the test.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class SelectionValues
    {
        public SelectionValues()
        {
        }

        public SelectionValues(int index, string text, string value)
        {
            Index = index;
            Text = text;
            Value = value;
        }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
