using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// A variable passed to an API test (ExecuteApiTestActionDescriptor.Variables, a coded test's
    /// ExecuteApiTest): its name and value, which the API test runner gets as "-v name=value".
    /// Editing either marks the step's test as changed.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class Variable : INotifyPropertyChanged
    {
        private string name;
        private string value;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [DataMember(Name = "Name")]
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        [DataMember(Name = "Value")]
        public string Value
        {
            get { return value; }
            set
            {
                this.value = value;
                OnPropertyChanged("Value");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
