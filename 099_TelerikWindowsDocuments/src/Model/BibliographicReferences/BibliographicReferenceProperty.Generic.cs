/*
 * Typed holder for a bibliographic property value; SetValue casts the object to T, so a value of
 * another type throws InvalidCastException, and null works only when T accepts null.
 */
namespace Telerik.Windows.Documents.Model.BibliographicReferences
{
    public class BibliographicReferenceProperty<T> : BibliographicReferenceProperty
    {
        private T value;

        public BibliographicReferenceProperty(BibliographicSource owner, BibliographicReferencePropertyDefinition propertyDefinition)
            : base(owner, propertyDefinition)
        {
        }

        public T Value
        {
            get
            {
                return this.value;
            }
        }

        public override void SetValue(object newValue)
        {
            this.value = (T)newValue;
        }

        public override object GetValueAsObject()
        {
            return this.value;
        }
    }
}
