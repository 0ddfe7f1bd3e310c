/*
 * Describes a list's formatting as an ordered collection of per-level styles plus two optional
 * style links. Its ID stays -1 until an owner assigns one, and a registry treats -1 as "needs an
 * ID". Value equality covers the levels and both links but ignores ID and IsDefault. The IsDefault
 * and StyleLink setters raise internal change events only when the value actually changes.
 */
using System;
using System.Linq;
using System.Windows.Markup;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents the definition of a list style.
    /// </summary>
    [ContentProperty("Levels")]
    public class ListStyle
    {
        /// <summary>
        /// A public constant; the constructors do not use it to pre-fill Levels, so a new style
        /// starts with an empty collection.
        /// </summary>
        public static readonly int ListLevels = 9;

        internal event EventHandler StyleLinkChanged;

        /// <summary>
        /// Occurs after IsDefault changes its value.
        /// </summary>
        internal event EventHandler IsDefaultChanged;

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        [XamlSerializable]
        public int ID { get; set; }

        [XamlSerializable]
        public NotifiableCollection<ListLevelStyle> Levels { get; set; }

        /// <summary>
        /// Backing field for IsDefault; write it through the property so IsDefaultChanged fires.
        /// </summary>
        private bool isDefault;
        [XamlSerializable]
        public bool IsDefault
        {
            get 
            { 
                return this.isDefault; 
            }
            set
            {
                // Assigning the current value again is silent and raises no event.
                if (this.isDefault != value)
                {
                    this.isDefault = value;
                    this.OnIsDefaultChanged();
                }
            }
        }

        private string styleLink;
        [XamlSerializable]
        public string StyleLink
        {
            get 
            {
                return this.styleLink;
            }
            set
            {
                // Raises StyleLinkChanged only on a real change, including a change to or from
                // null.
                if (this.styleLink != value)
                {
                    this.styleLink = value;
                    this.OnStyleLinkChanged();
                }
            }
        }

        [XamlSerializable]
        public string NumStyleLink { get; set; }

        public ListStyle()
            : this(default(int?))
        {
        }

        /// <summary>
        /// A null id leaves ID at -1, marking the style as not yet registered.
        /// </summary>
        public ListStyle(int? id)
        {
            this.ID = -1;
            if (id.HasValue)
            {
                this.ID = id.Value;
            }
            this.Levels = new NotifiableCollection<ListLevelStyle>();
        }

        /// <summary>
        /// Copies each level through the ListLevelStyle copy constructor and copies both links. ID
        /// is reset to -1 so registration gives the copy its own ID. IsDefault is not copied.
        /// </summary>
        public ListStyle(ListStyle source)
        {
            this.ID = -1;
            this.Levels = new NotifiableCollection<ListLevelStyle>(source.Levels.Select(l => new ListLevelStyle(l)));
            this.NumStyleLink = source.NumStyleLink;
            this.StyleLink = source.StyleLink;
        }

        /// <summary>
        /// Same copy as above, but the caller chooses the ID.
        /// </summary>
        public ListStyle(int id, ListStyle source)
        {
            this.ID = id;
            this.Levels = new NotifiableCollection<ListLevelStyle>(source.Levels.Select(l => new ListLevelStyle(l)));
            this.NumStyleLink = source.NumStyleLink;
            this.StyleLink = source.StyleLink;
        }

        /// <summary>
        /// Compares levels pairwise in order, then StyleLink, then NumStyleLink. A registry uses
        /// this to recognise an already-registered style that has the same ID.
        /// </summary>
        public override bool Equals(object obj)
        {
            ListStyle other = obj as ListStyle;

            if (other == null)
            {
                return false;
            }

            if (this.Levels.Count != other.Levels.Count)
            {
                return false;
            }

            for (int i = 0; i < this.Levels.Count; i++)
            {
                if (!this.Levels[i].Equals(other.Levels[i]))
                {
                    return false;
                }
            }

            if (this.StyleLink != other.StyleLink)
            {
                return false;
            }

            if (this.NumStyleLink != other.NumStyleLink)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses only Levels, a subset of what Equals compares, so styles that differ only in their
        /// links can share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return TelerikHelper.GetCombinedHashCode(this.Levels);
        }

        /// <summary>
        /// Handlers are called only if any are attached; subscriptions made after construction miss
        /// values set by the constructors.
        /// </summary>
        internal virtual void OnStyleLinkChanged()
        {
            if (this.StyleLinkChanged != null)
            {
                this.StyleLinkChanged(this, EventArgs.Empty);
            }
        }

        internal virtual void OnIsDefaultChanged()
        {
            if (this.IsDefaultChanged != null)
            {
                this.IsDefaultChanged(this, EventArgs.Empty);
            }
        }
    }
}
