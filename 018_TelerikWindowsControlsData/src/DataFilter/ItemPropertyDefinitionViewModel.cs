using System;

namespace Telerik.Windows.Controls.Data.DataFilter
{
    /// <summary>
    /// Represents a view model of an item property definition.
    /// </summary>
    public class ItemPropertyDefinitionViewModel
    {
        /// <summary>
        /// Never null once constructed, because the constructor rejects null.
        /// </summary>
        private ItemPropertyDefinition itemPropertyDefinition;

        public ItemPropertyDefinition ItemPropertyDefinition
        {
            get
            {
                return this.itemPropertyDefinition;
            }
        }

        /// <summary>
        /// The effective name is used, so a definition with no display name is listed by its
        /// property name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.ItemPropertyDefinition.EffectiveDisplayName;
            }
        }

        public string PropertyName
        {
            get
            {
                return this.ItemPropertyDefinition.PropertyName;
            }
        }

        public Type PropertyType
        {
            get
            {
                return this.ItemPropertyDefinition.PropertyType;
            }
        }

        /// <summary>
        /// Throws on null so the pass-through getters and GetHashCode can dereference the
        /// definition without checks.
        /// </summary>
        public ItemPropertyDefinitionViewModel(ItemPropertyDefinition itemPropertyDefinition)
        {
            if (itemPropertyDefinition == null)
            {
                throw new ArgumentNullException("itemPropertyDefinition");
            }

            this.itemPropertyDefinition = itemPropertyDefinition;
        }

        /// <summary>
        /// Indicates whether the current obj is equal to another obj of the same type.
        /// </summary>
        /// <param name="other">obj to compare with this instance.</param>
        /// <returns>True if the obj parameter is equal to this instance otherwise false.</returns>
        public virtual bool Equals(ItemPropertyDefinitionViewModel other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return object.Equals(other.ItemPropertyDefinition, this.ItemPropertyDefinition);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">obj to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object otherwise false.</returns>
        public override bool Equals(object obj)
        {
            ItemPropertyDefinitionViewModel viewModel = obj as ItemPropertyDefinitionViewModel;
            if (viewModel == null)
            {
                return false;
            }

            // Equals(object) delegates here, so subclasses overriding this method change both.
            return Equals(viewModel);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        public override int GetHashCode()
        {
            // Matches Equals by hashing the wrapped definition, so equal view models land in the
            // same bucket.
            return this.ItemPropertyDefinition.GetHashCode();
        }

        /// <summary>
        /// Returns a String representing the current ItemPropertyDefinitionViewModel.
        /// </summary>
        public override string ToString()
        {
            // Can return null when the definition has neither a display name nor a property name.
            return this.DisplayName;
        }
    }
}
