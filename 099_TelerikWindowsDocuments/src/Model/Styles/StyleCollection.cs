using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// The styles of a document by name. Built-in styles are added the first time they are asked
    /// for; elements that name a style not yet in the collection wait for it and get it when it
    /// is added.
    /// </summary>
    public class StyleCollection : IEnumerable<StyleDefinition>, INotifyCollectionChanged
    {
        private readonly RadDocument owner;
        private readonly Dictionary<string, StyleDefinition> styles = new Dictionary<string, StyleDefinition>();
        private readonly List<IElementWithStyle> elementsWaitingForStyle = new List<IElementWithStyle>();

        public StyleCollection(RadDocument owner)
        {
            this.owner = owner;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count
        {
            get
            {
                return this.styles.Count;
            }
        }

        /// <summary>
        /// Gets the style named <paramref name="styleName"/>, adding a built-in one if needed;
        /// throws when there is none.
        /// </summary>
        public StyleDefinition this[string styleName]
        {
            get
            {
                StyleDefinition style = this.GetValueOrNull(styleName, true);
                if (style == null)
                {
                    throw new KeyNotFoundException("There is no style named " + styleName);
                }

                return style;
            }
        }

        /// <summary>
        /// Gets the style named <paramref name="styleName"/>, or null; with
        /// <paramref name="registerBuiltInStyle"/> a missing built-in style is added first.
        /// </summary>
        public StyleDefinition GetValueOrNull(string styleName, bool registerBuiltInStyle = false)
        {
            if (string.IsNullOrEmpty(styleName))
            {
                return null;
            }

            StyleDefinition style;
            if (!this.styles.TryGetValue(styleName, out style) && registerBuiltInStyle && BuiltInStyles.IsBuiltInStyle(styleName))
            {
                style = this.EnsureBuiltInStyleRegistered(styleName);
            }

            return style;
        }

        public bool Contains(string styleName)
        {
            return styleName != null && this.styles.ContainsKey(styleName);
        }

        /// <summary>
        /// Adds a style, replacing one of the same name, and gives it to the elements waiting for it.
        /// </summary>
        public void Add(StyleDefinition style)
        {
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }

            if (string.IsNullOrEmpty(style.Name))
            {
                throw new ArgumentException("A style in a document must have a name.", "style");
            }

            StyleDefinition existing;
            if (this.styles.TryGetValue(style.Name, out existing))
            {
                if (existing == style)
                {
                    return;
                }

                this.Remove(existing);
            }

            this.styles[style.Name] = style;
            style.Document = this.owner;
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, style));

            foreach (IElementWithStyle element in this.elementsWaitingForStyle.Where(e => e.StyleName == style.Name).ToList())
            {
                this.elementsWaitingForStyle.Remove(element);
                element.Style = style;
            }
        }

        /// <summary>
        /// Removes a style; the elements that used it lose it.
        /// </summary>
        public bool Remove(StyleDefinition style)
        {
            if (style == null || style.Name == null || !this.styles.TryGetValue(style.Name, out StyleDefinition existing) || existing != style)
            {
                return false;
            }

            this.styles.Remove(style.Name);
            foreach (IElementWithStyle element in style.ReferencedElements.ToArray())
            {
                element.OnStyleRemovedFromDocument();
            }

            style.Document = null;
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, style));
            return true;
        }

        /// <summary>
        /// Adds the built-in style named <paramref name="styleName"/> unless a style of that name
        /// is already there; returns the style of that name.
        /// </summary>
        public StyleDefinition EnsureBuiltInStyleRegistered(string styleName)
        {
            StyleDefinition style;
            if (this.styles.TryGetValue(styleName, out style))
            {
                return style;
            }

            style = BuiltInStyles.GetStyle(styleName);
            StyleDefinition linkedStyle = style.LinkedStyle;
            this.Add(style);
            if (linkedStyle != null && !string.IsNullOrEmpty(linkedStyle.Name) && !this.styles.ContainsKey(linkedStyle.Name))
            {
                this.Add(linkedStyle);
            }

            return style;
        }

        /// <summary>
        /// Adds <paramref name="style"/> unless it is already there.
        /// </summary>
        internal void EnsureStyleRegistered(StyleDefinition style)
        {
            StyleDefinition existing;
            if (!this.styles.TryGetValue(style.Name, out existing) || existing != style)
            {
                this.Add(style);
            }
        }

        internal void RegisterElementWaitingForStyle(IElementWithStyle element)
        {
            if (!this.elementsWaitingForStyle.Contains(element))
            {
                this.elementsWaitingForStyle.Add(element);
            }
        }

        internal void UnregisterElementWaitingForStyle(IElementWithStyle element)
        {
            this.elementsWaitingForStyle.Remove(element);
        }

        /// <summary>
        /// Hands the elements waiting for a style over to <paramref name="other"/>.
        /// </summary>
        internal void MoveElementsWaitingForStyleToCollection(StyleCollection other)
        {
            foreach (IElementWithStyle element in this.elementsWaitingForStyle.ToList())
            {
                this.elementsWaitingForStyle.Remove(element);
                StyleDefinition style = other.GetValueOrNull(element.StyleName, true);
                if (style != null)
                {
                    element.Style = style;
                }
                else
                {
                    other.RegisterElementWaitingForStyle(element);
                }
            }
        }

        /// <summary>
        /// Adds copies of the styles of <paramref name="other"/> that this collection has no
        /// style of the same name for.
        /// </summary>
        internal void CopyMissingStylesFrom(StyleCollection other)
        {
            foreach (StyleDefinition style in other.ToList())
            {
                if (!this.styles.ContainsKey(style.Name))
                {
                    this.Add(new StyleDefinition(style));
                }
            }
        }

        /// <summary>
        /// Makes this collection hold copies of the styles of <paramref name="other"/>, replacing
        /// those of the same names.
        /// </summary>
        internal void CloneStylesFrom(StyleCollection other)
        {
            foreach (StyleDefinition style in other.ToList())
            {
                this.Add(new StyleDefinition(style));
            }
        }

        /// <summary>
        /// Gets the styles ordered so that every style comes after the style it is based on, where
        /// that one is in the collection.
        /// </summary>
        public IEnumerable<StyleDefinition> GetSortedTopologicallyStyles()
        {
            List<StyleDefinition> result = new List<StyleDefinition>();
            HashSet<StyleDefinition> visited = new HashSet<StyleDefinition>();
            foreach (StyleDefinition style in this.styles.Values)
            {
                this.Visit(style, visited, result);
            }

            return result;
        }

        public IEnumerator<StyleDefinition> GetEnumerator()
        {
            return this.styles.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void Visit(StyleDefinition style, HashSet<StyleDefinition> visited, List<StyleDefinition> result)
        {
            if (!visited.Add(style))
            {
                return;
            }

            StyleDefinition basedOn = this.GetValueOrNull(style.BasedOnName, false);
            if (basedOn != null)
            {
                this.Visit(basedOn, visited, result);
            }

            result.Add(style);
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, args);
            }
        }
    }
}
