/*
 * Keeps at most one conditional style per table region type for a single owning table style, and
 * raises collection-changed events when entries are added or removed. Add goes through
 * EnsureStyleRegistered to AddInternal. AddInternal checks for null, may raise the owner's band
 * size, stores the entry, ties the entry to the owner and subscribes to its property changes.
 * StylePropertyChanged then forwards each change to the owner, tagged with the region type it came
 * from. Remove and Clear undo that wiring.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Telerik.Windows.Documents.Model.Styles
{
    public class ConditionalTableStylesCollection : INotifyCollectionChanged, IEnumerable<StyleDefinition>
    {
        private readonly Dictionary<ConditionalTableStyleTypes, StyleDefinition> dictionary = new Dictionary<ConditionalTableStyleTypes, StyleDefinition>();
        private readonly StyleDefinition ownerStyle;

        /// <summary>
        /// A live view of the dictionary's keys, so it reflects later adds and removes. Clear
        /// copies it before removing because of this.
        /// </summary>
        public ICollection<ConditionalTableStyleTypes> Keys
        {
            get
            {
                return this.dictionary.Keys;
            }
        }

        public ConditionalTableStylesCollection(StyleDefinition style)
        {
            this.ownerStyle = style;
        }

        public void Remove(ConditionalTableStyleTypes styleType)
        {
            // Does nothing for a type that is not present.
            if (this.dictionary.Keys.Contains(styleType))
            {
                StyleDefinition destinationStyle = this.dictionary[styleType];
                this.dictionary.Remove(styleType);

                // Always reports index 0, since the dictionary keeps no positions. The event is
                // raised before the style is detached, so handlers still see its owner and
                // document.
                NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(
                    NotifyCollectionChangedAction.Remove, destinationStyle, 0);
                this.OnCollectionChanged(args);

                destinationStyle.OwnerStyle = null;
                destinationStyle.Document = null;
                destinationStyle.StylePropertyChanged -= this.StylePropertyChanged;
            }
        }

        public void Add(ConditionalTableStyleTypes styleType, StyleDefinition style)
        {
            this.EnsureStyleRegistered(styleType, style);
        }

        private void AddInternal(ConditionalTableStyleTypes styleType, StyleDefinition newStyle)
        {
            // The message names "style" after the public Add parameter rather than this method's
            // own parameter.
            if (newStyle == null)
            {
                throw new ArgumentNullException("style");
            }

            // Runs before the entry is stored, so for a type already present the band-size step is
            // skipped.
            this.AddBandingByStyleType(styleType);

            // Uses the indexer, so adding a type that is already present replaces its stored style
            // instead of throwing.
            this.dictionary[styleType] = newStyle;

            newStyle.OwnerStyle = this.ownerStyle;

            // Run after OwnerStyle is set, once for each of the five property groups.
            newStyle.InvalidateLocalProperty(newStyle.SpanProperties);
            newStyle.InvalidateLocalProperty(newStyle.ParagraphProperties);
            newStyle.InvalidateLocalProperty(newStyle.TableProperties);
            newStyle.InvalidateLocalProperty(newStyle.TableRowProperties);
            newStyle.InvalidateLocalProperty(newStyle.TableCellProperties);

            // Subscribed before the Add event is raised, so handlers see a style that is already
            // stored, owned and wired.
            newStyle.StylePropertyChanged += this.StylePropertyChanged;

            NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Add, newStyle, 0);
            this.OnCollectionChanged(args);
        }

        /// <summary>
        /// Only raises a band size that is 0 to 1, and only for the first entry of a banding type.
        /// For example, with RowBandSize 0, adding OddRowBanding sets it to 1, while a RowBandSize
        /// of 2 is left unchanged.
        /// </summary>
        private void AddBandingByStyleType(ConditionalTableStyleTypes styleType)
        {
            if (this.dictionary.ContainsKey(styleType))
            {
                return;
            }

            if (this.ownerStyle.TableProperties.RowBandSize == 0)
            {
                if (styleType == ConditionalTableStyleTypes.OddRowBanding ||
                    styleType == ConditionalTableStyleTypes.EvenRowBanding)
                {
                    this.ownerStyle.TableProperties.RowBandSize = 1;
                    return;
                }
            }

            if (this.ownerStyle.TableProperties.ColumnBandSize == 0)
            {
                if (styleType == ConditionalTableStyleTypes.OddColumnBanding ||
                    styleType == ConditionalTableStyleTypes.EvenColumnBanding)
                {
                    this.ownerStyle.TableProperties.ColumnBandSize = 1;
                }
            }
        }

        private void StylePropertyChanged(object sender, StylePropertyChangeEventArgs args)
        {
            // Finds the region type by reference to the sender with a linear search. First throws
            // if the sender is not stored, which Remove avoids by unsubscribing.
            this.ownerStyle.OnPropertyValueChanged(args.PropertyDefinition, args.OldValue, args.NewValue, this.dictionary.First(pair => pair.Value == sender).Key);
        }

        public void Clear()
        {
            // The keys are copied with ToList because Remove changes the dictionary, and changing
            // it while enumerating it directly would throw.
            foreach (ConditionalTableStyleTypes type in this.dictionary.Keys.ToList())
            {
                this.Remove(type);
            }
        }

        internal void EnsureStyleRegistered(ConditionalTableStyleTypes styleType, StyleDefinition styleDefinition)
        {
            this.AddInternal(styleType, styleDefinition);
        }

        /// <summary>
        /// Yields only the styles, in the dictionary's enumeration order, without their types.
        /// </summary>
        IEnumerator<StyleDefinition> IEnumerable<StyleDefinition>.GetEnumerator()
        {
            foreach (KeyValuePair<ConditionalTableStyleTypes, StyleDefinition> keyValuePair in this.dictionary)
            {
                yield return keyValuePair.Value;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<StyleDefinition>)this).GetEnumerator();
        }

        public int Count
        {
            get
            {
                return this.dictionary.Count;
            }
        }

        public StyleDefinition this[ConditionalTableStyleTypes styleType]
        {
            get
            {
                // Throws KeyNotFoundException for a type that has not been added.
                return this.dictionary[styleType];
            }
        }

        public bool ContainsKey(ConditionalTableStyleTypes styleType)
        {
            return this.dictionary.ContainsKey(styleType);
        }

        public bool Contains(KeyValuePair<ConditionalTableStyleTypes, StyleDefinition> keyValuePair)
        {
            // True only when the type is present and the style stored for it is equal to the given
            // one.
            return this.dictionary.Contains(keyValuePair);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, args);
            }
        }
    }
}
