/*
 * Stores property values by integer key. Each key can hold a local value and a style value, and
 * the local value wins whenever one has been set. Reads, writes and clears all go through the
 * shared FastPropertyStore. Each entry is a struct, so a changed copy has to be written back with
 * SetEntry. Every write that should notify ends in OnPropertyChanged with the new effective value,
 * which subclasses override to refresh their caches.
 */
namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{
    using Telerik.Charting;

    internal class FastDependencyObject : IDependencyObject
    {
        internal FastPropertyStore propertyStore;

        public FastDependencyObject()
        {
            this.propertyStore = new FastPropertyStore();
        }

        /// <summary>
        /// True only when an entry exists (GetEntry sets removed to true) and that entry has a
        /// local value; a value that comes only from a style gives false.
        /// </summary>
        public bool IsLocalValue(int key)
        {
            bool removed;
            var entry = this.propertyStore.GetEntry(key, out removed);
            return removed && ((EffectiveValueEntry)entry).IsLocalValueSet;
        }

        /// <summary>
        /// Returns the effective value: the local value if one is set, otherwise the style value.
        /// Returns null when no entry exists.
        /// </summary>
        public object GetValue(int key)
        {
            bool removed;
            var entry = this.propertyStore.GetEntry(key, out removed);

            return removed ? ((EffectiveValueEntry)entry).GetValue() : null;
        }

        /// <summary>
        /// Null, whether the entry is missing or holds null, falls back to defaultValue. A stored
        /// value that is not exactly a boxed T makes the cast throw.
        /// </summary>
        public T GetTypedValue<T>(int key, T defaultValue)
        {
            var value = this.GetValue(key);
            return value != null ? (T)value : defaultValue;
        }

        /// <summary>
        /// Returns false when no entry exists or no local value is set, and then nothing is
        /// notified. Otherwise it clears the local value and notifies with null if no style value
        /// is left, or with the style value if there is one.
        /// </summary>
        public bool ClearValue(int key)
        {
            bool removed;
            var entry = this.propertyStore.GetEntry(key, out removed);

            if (removed)
            {
                EffectiveValueEntry valueEntry = (EffectiveValueEntry)entry;
                if (valueEntry.IsLocalValueSet)
                {
                    valueEntry.Clear();
                    if (valueEntry.StyleValue == null)
                    {
                        this.propertyStore.RemoveEntry(key);
                        this.OnPropertyChanged(key, null);
                    }
                    else
                    {
                        // The unboxed entry is a copy, so the cleared state is only kept once it
                        // is stored again.
                        this.propertyStore.SetEntry(key, valueEntry);
                        this.OnPropertyChanged(key, valueEntry.GetValue());
                    }

                    return true;
                }
            }
            return false;
        }

        public bool SetValue(int key, object value)
        {
            return this.SetValue(key, value, true);
        }

        /// <summary>
        /// With propertyChanged false the value is still stored, but OnPropertyChanged is skipped,
        /// so subclass caches are not refreshed.
        /// </summary>
        internal bool SetValue(int key, object value, bool propertyChanged)
        {
            var valueEntry = this.GetValueEntry(key);
            valueEntry.LocalValue = value;
            valueEntry.IsLocalValueSet = true;
            this.SetValueEntry(key, valueEntry, propertyChanged);
            return true;
        }

        /// <summary>
        /// Notifies only when no local value is set, because a local value hides the style value.
        /// Passing null removes the style contribution but keeps the entry.
        /// </summary>
        internal bool SetValueFromStyle(int key, object value)
        {
            var valueEntry = this.GetValueEntry(key);
            valueEntry.StyleValue = value;
            this.SetValueEntry(key, valueEntry, !valueEntry.IsLocalValueSet);
            return true;
        }

        protected virtual void OnPropertyChanged(int propertyKey, object value)
        {
        }

        /// <summary>
        /// Returns a copy of the existing entry, or a new empty entry when none exists; the caller
        /// must store it back with SetValueEntry.
        /// </summary>
        private EffectiveValueEntry GetValueEntry(int key)
        {
            bool removed;
            var entry = this.propertyStore.GetEntry(key, out removed);
            EffectiveValueEntry valueEntry;
            if (removed)
            {
                valueEntry = (EffectiveValueEntry)entry;
            }
            else
            {
                valueEntry = new EffectiveValueEntry();
            }
            return valueEntry;
        }

        private bool SetValueEntry(int key, EffectiveValueEntry entry, bool propertyChanged = true)
        {
            this.propertyStore.SetEntry(key, entry);
            if (propertyChanged)
            {
                this.OnPropertyChanged(key, entry.GetValue());
            }

            return true;
        }

        /// <summary>
        /// Mutable struct: changes made after unboxing are lost unless the entry is passed to
        /// SetEntry again.
        /// </summary>
        private struct EffectiveValueEntry
        {
            public bool IsLocalValueSet;
            public object LocalValue;
            public object StyleValue;

            public object GetValue()
            {
                if (this.IsLocalValueSet)
                {
                    return this.LocalValue;
                }

                return this.StyleValue;
            }

            /// <summary>
            /// Leaves StyleValue in place, so GetValue then falls back to the style value.
            /// </summary>
            public void Clear()
            {
                this.IsLocalValueSet = false;
                this.LocalValue = null;
            }
        }
    }
}
