using System;
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A header or footer of a section: a document of its own that is shown on the section's pages.
    /// </summary>
    public abstract class HeaderFooterBase
    {
        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        public RadDocument Body { get; set; }

        /// <summary>
        /// Lays out the content in <paramref name="availableSize"/>.
        /// </summary>
        internal void Measure(SizeF availableSize)
        {
            if (this.Body != null)
            {
                this.Body.Measure(availableSize);
            }
        }
    }

    /// <summary>
    /// A header of a section, which also carries the watermark of the pages.
    /// </summary>
    public class Header : HeaderFooterBase
    {
        private DocumentWatermarkSettings watermarkSettings;

        /// <summary>
        /// Occurs when the watermark is replaced.
        /// </summary>
        public event EventHandler WatermarkSettingsChanged;

        public DocumentWatermarkSettings WatermarkSettings
        {
            get
            {
                return this.watermarkSettings;
            }

            set
            {
                if (this.watermarkSettings != value)
                {
                    this.watermarkSettings = value;
                    if (this.WatermarkSettingsChanged != null)
                    {
                        this.WatermarkSettingsChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A footer of a section.
    /// </summary>
    public class Footer : HeaderFooterBase
    {
    }

    /// <summary>
    /// The headers or footers of a section by <see cref="HeaderFooterType"/>, with whether each
    /// type is taken from the previous section instead. Every type is linked to the previous
    /// section until it is unlinked.
    /// </summary>
    public abstract class HeadersFootersBase<T>
        where T : HeaderFooterBase
    {
        private readonly Dictionary<HeaderFooterType, T> items = new Dictionary<HeaderFooterType, T>();
        private readonly HashSet<HeaderFooterType> unlinkedTypes = new HashSet<HeaderFooterType>();

        public T Default
        {
            get
            {
                return this[HeaderFooterType.Default];
            }

            set
            {
                this[HeaderFooterType.Default] = value;
            }
        }

        public T First
        {
            get
            {
                return this[HeaderFooterType.First];
            }

            set
            {
                this[HeaderFooterType.First] = value;
            }
        }

        public T Even
        {
            get
            {
                return this[HeaderFooterType.Even];
            }

            set
            {
                this[HeaderFooterType.Even] = value;
            }
        }

        public T this[HeaderFooterType type]
        {
            get
            {
                T item;
                this.items.TryGetValue(type, out item);
                return item;
            }

            set
            {
                this.items[type] = value;
            }
        }

        internal IEnumerable<T> All
        {
            get
            {
                return this.items.Values;
            }
        }

        internal bool IsLinkedToPrevious(HeaderFooterType type)
        {
            return !this.unlinkedTypes.Contains(type);
        }

        internal void SetLinkedToPrevious(HeaderFooterType type, bool value)
        {
            if (value)
            {
                this.unlinkedTypes.Remove(type);
            }
            else
            {
                this.unlinkedTypes.Add(type);
            }
        }

        internal void LinkAllToPrevious()
        {
            this.unlinkedTypes.Clear();
        }

        /// <summary>
        /// Lays out every header or footer in <paramref name="availableSize"/>.
        /// </summary>
        public void Measure(SizeF availableSize)
        {
            foreach (T item in this.items.Values)
            {
                if (item != null)
                {
                    item.Measure(availableSize);
                }
            }
        }
    }

    public class Headers : HeadersFootersBase<Header>
    {
    }

    public class Footers : HeadersFootersBase<Footer>
    {
    }
}
