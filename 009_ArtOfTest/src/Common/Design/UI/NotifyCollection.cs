/*
 * Lets an ObservableCollection be serialized without its listeners. Both change events are
 * redeclared with NonSerialized backing fields, and the overridden raise methods invoke these
 * redeclared events instead of the base ones.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ArtOfTest.Common.Design.UI {
    [Serializable]
    public class NotifyCollection<T> : ObservableCollection<T> {
        /// <summary>
        /// The field: target puts the attribute on the compiler-generated delegate field behind the
        /// event.
        /// </summary>
        [field: NonSerialized]
        public override event NotifyCollectionChangedEventHandler CollectionChanged;
        [field: NonSerialized]
        protected override event PropertyChangedEventHandler PropertyChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
            // Copying the handler to a local means one removed between the null check and the call
            // cannot cause a null invocation.
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if(handler != null) {
                handler(this, e);
            }
        }
        protected override void OnPropertyChanged(PropertyChangedEventArgs e) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if(handler != null) {
                handler(this, e);
            }
        }
    }
}
