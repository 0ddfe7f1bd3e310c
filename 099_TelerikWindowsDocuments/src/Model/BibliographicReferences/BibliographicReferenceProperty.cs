
/*
 * Base class for one bibliographic property; it binds a definition to an owning source and
 * registers with that owner in the constructor, so the owner must not be null.
 */
namespace Telerik.Windows.Documents.Model.BibliographicReferences
{
    public abstract class BibliographicReferenceProperty
    {
        internal readonly BibliographicReferencePropertyDefinition PropertyDefinition;
        private BibliographicSource owner;

        public BibliographicReferenceProperty(BibliographicSource owner, BibliographicReferencePropertyDefinition propertyDefinition)
        {
            this.owner = owner;
            this.PropertyDefinition = propertyDefinition;

            this.owner.RegisterProperty(this);
        }

        public abstract void SetValue(object newValue);

        public abstract object GetValueAsObject();
    }
}
