/*
 * Holds the formatting of one element or style: a map from property definition to the registered
 * StylePropertyBase, an owner that is set once, an assigned style with its stored name, and
 * revision state. Subclasses register their properties in InitProperties, which every constructor
 * calls only after the map exists. Changes to the style or style name notify the owner element and
 * its root RadDocument, and send changing/changed callbacks to every registered property.
 * SaveOriginalProperties stores a snapshot copy flagged IsOriginalProperties, which then skips
 * owner notifications. ShouldClearRevisionInfo, HasSameChange and RevealRevisionFormatting compare
 * the live values against that snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Utils;
using Telerik.Windows.Documents.Model.Revisions;
using System.ComponentModel;

namespace Telerik.Windows.Documents.Model.Styles
{
    /// <summary>
    /// Represents a base class for properties of a <see cref="DocumentElement"/> or <see cref="StyleDefinition"/>.
    /// </summary>
    public abstract class DocumentElementPropertiesBase : IElementWithStyle
    {
        /// <summary>
        /// At most one of ownerStyle and ownerDocumentElement is ever set, because SetStyleOwner
        /// and SetDocumentElementOwner both throw when either is already set.
        /// </summary>
        private StyleDefinition ownerStyle;
        private DocumentElement ownerDocumentElement;

        /// <summary>
        /// Readonly and created in each constructor before InitProperties runs, so subclasses can
        /// register into it from InitProperties.
        /// </summary>
        private readonly RadStylePropertyCollection definitionToStyleProperties;

        private StyleDefinition style;
        /// <summary>
        /// The Style setter and StyleNameChanged keep this in step with style, but the StyleName
        /// setter can change it alone, so it may name a style that is not assigned. After any
        /// setter it is empty, never null.
        /// </summary>
        private string styleName = string.Empty;
        /// <summary>
        /// While true, the StyleName setter still raises the changing notification to the document
        /// but skips the changed one.
        /// </summary>
        private bool suppressDocumentElementStyleNameChanged;
        private DocumentElementPropertiesBase originalProperties;

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the properties have any revisions.
        /// </summary>
        public bool HasRevisions
        {
            get
            {
                // Revision state depends on RevisionInfo alone. OriginalProperties is not checked,
                // yet ShouldClearRevisionInfo and GetChangedProeprties need it to be set whenever
                // this returns true.
                return this.RevisionInfo != null;
            }
        }

        /// <summary>
        /// Gets a collections with all <see cref="StylePropertyBase"/>.
        /// </summary>
        public IEnumerable<StylePropertyBase> StyleProperties
        {
            get
            {
                return this.definitionToStyleProperties.Properties;
            }
        }

        /// <summary>
        /// Gets the owner <see cref="StyleDefinition"/> of the properties, or null of the properties belong to a <see cref="DocumentElement"/>.
        /// </summary>
        internal StyleDefinition OwnerStyle
        {
            get
            {
                return this.ownerStyle;
            }
        }

        /// <summary>
        /// Gets the owner <see cref="DocumentElement"/> or <see cref="RadDocument"/> of the properties, or null of the properties belong to a <see cref="StyleDefinition"/>.
        /// </summary>
        internal DocumentElement OwnerDocumentElement
        {
            get
            {
                return this.ownerDocumentElement;
            }
        }

        internal virtual bool IsEmpty
        {
            get
            {
                // True when no registered property reports ShouldExport. With no properties
                // registered at all, the result is also true.
                return !this.definitionToStyleProperties.Properties.Any((StylePropertyBase prop) => prop.ShouldExport());
            }
        }

        /// <summary>
        /// Set by the OriginalProperties setter on the assigned instance, or by the
        /// OriginalStyleName setter. While true, StyleName changes don't reach the document and
        /// style callbacks don't reach the owner element.
        /// </summary>
        internal bool IsOriginalProperties
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the name of the <see cref="StyleDefinition"/>.
        /// </summary>
        public string StyleName
        {
            get
            {
                // The getter returns empty for a default style. RealStyleName and the explicit
                // IElementWithStyle getter return the stored name instead.
                if (style != null && style.IsDefault)
                {
                    return string.Empty;
                }

                return styleName;
            }
            set
            {
                // Null is normalised to empty before the equality check, so setting null over an
                // empty name returns early and raises nothing.
                if (value == null)
                    value = string.Empty;

                if (this.styleName == value)
                    return;

                RadDocument radDocument = null;
                // Snapshot properties never notify. A live owner with a parent resolves its root
                // document. A parentless owner counts only if it is itself the RadDocument, so a
                // detached ordinary element raises no notifications.
                if (!this.IsOriginalProperties)
                {
                    if (this.OwnerDocumentElement != null)
                    {
                        if (this.OwnerDocumentElement.Parent != null)
                        {
                            radDocument = this.OwnerDocumentElement.GetRootDocument();
                        }
                        else
                        {
                            radDocument = this.OwnerDocumentElement as RadDocument;
                        }
                    }

                    if (radDocument != null)
                    {
                        // Raised before the field changes, so the document still sees the old
                        // name.
                        radDocument.OnDocumentElementStyleNameChanging(this);
                    }
                }

                this.styleName = value;
                if (styleName == null)
                {
                    styleName = string.Empty;
                }

                // The changed notification needs the same conditions as the changing one, and also
                // must not be suppressed. While suppressed, only the changing half is raised.
                if (!this.IsOriginalProperties
                    && !this.suppressDocumentElementStyleNameChanged
                    && radDocument != null)
                {
                    radDocument.OnDocumentElementStyleNameChanged(this);
                }
            }
        }

        /// <summary>
        /// Serialised name for snapshot properties: it reads empty unless IsOriginalProperties is
        /// set. Setting a non-empty value flags this instance as a snapshot before StyleName is
        /// assigned, so that assignment raises no document notification. Setting empty clears the
        /// flag.
        /// </summary>
        [XamlSerializable("")]
        public string OriginalStyleName
        {
            get
            {
                if (this.IsOriginalProperties)
                {
                    return this.StyleName;
                }

                return string.Empty;
            }
            set
            {
                this.IsOriginalProperties = !string.IsNullOrEmpty(value);
                this.StyleName = value;
            }
        }

        /// <summary>
        /// The stored name without the default-style masking the StyleName getter applies. Revision
        /// comparisons and snapshots use this, so a default style's name still counts.
        /// </summary>
        internal string RealStyleName
        {
            get
            {
                return this.styleName;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="StyleDefinition"/> of the owning <see cref="DocumentElement"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual StyleDefinition Style
        {
            get
            {
                return this.style;
            }
            set
            {
                // The step order matters: validate, verify ownership, filter document cases, raise
                // changing, swap style and name, raise changed and send per-property diffs, then
                // notify the document.
                if (this.style == value)
                {
                    return;
                }

                // The base ValidateStyleType throws for every style, so only subclasses that
                // override it accept a non-null value. Null skips validation.
                if (value != null)
                {
                    this.ValidateStyleType(value);
                }

                // Throws when these properties belong to a style or have no owner element, so only
                // element-owned properties can take a style.
                this.VerifySupportStyle();
                // When the owner is the RadDocument itself, null is silently ignored, and so is a
                // style that belongs to another document. A style whose Document is null is
                // accepted.
                RadDocument document = this.OwnerDocumentElement as RadDocument;
                if (document != null)
                {
                    if (value == null)
                    {
                        return;
                    }

                    if (value != null)
                    {
                        if (value.Document != null && value.Document != this.OwnerDocumentElement)
                        {
                            return;
                        }
                    }
                }

                StyleDefinition oldStyle = this.style;
                // Changing callbacks run while the old style is still assigned. The name is then
                // taken from the new style, and is empty for null.
                this.OnStyleChanging();
                this.style = value;
                if (this.style == null)
                {
                    this.styleName = string.Empty;
                }
                else
                {
                    this.styleName = this.style.Name ?? string.Empty;
                }

                // A non-document owner finds its root document only when attached. Otherwise
                // document stays null.
                if (document == null && this.OwnerDocumentElement.Parent != null)
                {
                    document = this.OwnerDocumentElement.GetRootDocument();
                }

                // Changed callbacks and per-property diffs are skipped only while the document
                // loads its default style. Detached elements with no document still get them.
                if (document == null || (document != null && !document.IsDocumentDefaultStyleLoad))
                {
                    this.OnStyleChanged();
                    this.OnStyleChanged(oldStyle, this.style);
                }

                // Called in every case that reaches here, even with a null document, after the
                // changed callbacks.
                RadDocument.OnElementStyleChanged(document, this, oldStyle);
            }
        }

        public RevisionInfo RevisionInfo { get; set; }

        /// <summary>
        /// Contains the original properties when revisions are tracked.
        /// </summary>
        public DocumentElementPropertiesBase OriginalProperties
        {
            get
            {
                return this.originalProperties;
            }
            // Flags the assigned snapshot as IsOriginalProperties. Setting null does not unflag
            // the previous snapshot.
            internal set
            {
                if (this.originalProperties == value)
                    return;
                this.originalProperties = value;

                if (this.originalProperties != null)
                {
                    this.originalProperties.IsOriginalProperties = true;
                }
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentElementPropertiesBase"/> class.
        /// </summary>
        internal DocumentElementPropertiesBase()
        {
            // Creates properties with no owner. An owner can be attached later, since the setter
            // methods only refuse when one is already set.
            this.definitionToStyleProperties = new RadStylePropertyCollection();
            this.InitProperties();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentElementPropertiesBase"/> class.
        /// </summary>
        /// <param name="owner">The <see cref="StyleDefinition"/> owner of the properties.</param>
        public DocumentElementPropertiesBase(StyleDefinition owner)
        {
            this.definitionToStyleProperties = new RadStylePropertyCollection();

            // The owner is attached before InitProperties runs, so it is already set while
            // subclass properties are created.
            this.SetStyleOwner(owner);
            this.InitProperties();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentElementPropertiesBase"/> class.
        /// </summary>
        /// <param name="owner">The <see cref="DocumentElement"/> owner of the properties.</param>
        public DocumentElementPropertiesBase(DocumentElement owner)
        {
            this.definitionToStyleProperties = new RadStylePropertyCollection();

            this.SetDocumentElementOwner(owner);
            this.InitProperties();
        }

        #endregion

        protected abstract void InitProperties();

        internal virtual void SetStyleOwner(StyleDefinition owner)
        {
            // The owner is write-once across both kinds, and a second call throws even with the
            // same owner. A null owner throws via Guard only after this check.
            if (this.ownerStyle != null || this.ownerDocumentElement != null)
            {
                throw new InvalidOperationException("Owner cannot be set more than once.");
            }

            Guard.ThrowExceptionIfNull(owner, "owner");

            this.ownerStyle = owner;
        }

        internal virtual void SetDocumentElementOwner(DocumentElement owner)
        {
            if (this.ownerStyle != null || this.ownerDocumentElement != null)
            {
                throw new InvalidOperationException("Owner cannot be set more than once.");
            }

            Guard.ThrowExceptionIfNull(owner, "owner");

            this.ownerDocumentElement = owner;
        }

        internal void RegisterStyleProperty(StylePropertyBase property)
        {
            this.definitionToStyleProperties.Add(property.PropertyDefinition, property);
        }

        /// <summary>
        /// Gets the <see cref="StylePropertyBase"/> with the specified property definition or null if such property is not registered in the properties.
        /// </summary>
        public StylePropertyBase GetStyleProperty(IStylePropertyDefinition propertyDefinition)
        {
            StylePropertyBase style = null;
            this.definitionToStyleProperties.TryGetValue(propertyDefinition, out style);

            return style;
        }

        public StylePropertyBase GetStyleProperty(string propertyName)
        {
            StylePropertyBase style = null;

            // Linear search by name. The first definition whose PropertyName matches wins, and the
            // result is null when none matches.
            foreach (IStylePropertyDefinition propertyDefinition in this.definitionToStyleProperties.PropertyDefinitions)
            {
                if (propertyDefinition.PropertyName == propertyName)
                {
                    this.definitionToStyleProperties.TryGetValue(propertyDefinition, out style);
                    break;
                }
            }

            return style;
        }

        /// <summary>
        /// Copies properties from another <paramref name="fromProperties"/> instance.
        /// </summary>
        public virtual void CopyPropertiesFrom(DocumentElementPropertiesBase fromProperties)
        {
            // Silently does nothing unless fromProperties is non-null and of exactly this runtime
            // type.
            if (!this.CanCopyPropertiesFrom(fromProperties))
            {
                return;
            }

            foreach (StylePropertyBase prop in fromProperties.StyleProperties)
            {
                // Only values set locally on the source are copied, read with a null caller. Local
                // values here with no local counterpart in the source are left as they are.
                if (prop.ValueSource == RadValueSource.Local)
                {
                    object value = prop.GetValueAsObject(null);
                    StylePropertyBase myProp = this.GetStyleProperty(prop.PropertyDefinition);
                    myProp.SetValue(value);
                }
            }

            // A fresh snapshot is built recursively from the source's snapshot, with its name
            // copied. RevisionInfo is deep-copied so the two instances don't share it. If the
            // source has no revisions, this instance keeps its own revision state.
            if (fromProperties.HasRevisions)
            {
                this.OriginalProperties = this.CreateInstance();
                this.OriginalProperties.CopyPropertiesFrom(fromProperties.OriginalProperties);
                this.OriginalProperties.StyleName = fromProperties.OriginalProperties.StyleName;
                this.RevisionInfo = fromProperties.RevisionInfo.CreateDeepCopy();
            }
        }

        /// <summary>
        /// The first filter tests each source property's value source and the second tests the
        /// matching property here. A null filter accepts everything, so with no filters every
        /// property's current value is copied. Revision state is not copied.
        /// </summary>
        internal void CopyAllPropertiesFrom(DocumentElementPropertiesBase fromProperties, Func<RadValueSource, bool>fromPropertyValueSourceCompare = null, Func<RadValueSource, bool> toPropertyValueSourceCompare = null)
        {
            if (!this.CanCopyPropertiesFrom(fromProperties))
            {
                return;
            }

            foreach (StylePropertyBase prop in fromProperties.StyleProperties)
            {
                if (fromPropertyValueSourceCompare == null || fromPropertyValueSourceCompare(prop.ValueSource))
                {
                    StylePropertyBase myProp = this.GetStyleProperty(prop.PropertyDefinition);
                    if (toPropertyValueSourceCompare == null || toPropertyValueSourceCompare(myProp.ValueSource))
                    {
                        object value = prop.GetValueAsObject(null);
                        myProp.SetValue(value);
                    }
                }
            }
        }
        protected abstract DocumentElementPropertiesBase CreateInstance();

        private bool CanCopyPropertiesFrom(DocumentElementPropertiesBase fromProperties)
        {
            return fromProperties != null && fromProperties.GetType() == this.GetType();
        }

        /// <summary>
        /// Merges the local properties with a given instance of the same type.
        /// </summary>
        /// <param name="propertiesToMergeWith">The properties to merge with.</param>
        public void MergePropertiesWith(DocumentElementPropertiesBase propertiesToMergeWith)
        {
            if (!this.CanCopyPropertiesFrom(propertiesToMergeWith))
            {
                return;
            }

            // The second argument filters the source and the third filters this instance, whatever
            // the lambda parameter names. A value is copied only when it is local in
            // propertiesToMergeWith and not local here. For example, a local Bold=true in the
            // source is applied here only if Bold is not already local here, so local values here
            // win.
            this.CopyAllPropertiesFrom(
                propertiesToMergeWith,
                to => to == RadValueSource.Local,
                from => from != RadValueSource.Local);
        }

        internal void SetPropertyValue(IStylePropertyDefinition propertyDefinition, object newValue)
        {
            // Requires propertyDefinition to be registered here, since the lookup result is used
            // without a null check.
            StylePropertyBase stylePropertyBase = this.GetStyleProperty(propertyDefinition);
            stylePropertyBase.SetValue(newValue);
        }

        internal object GetPropertyValue(IStylePropertyDefinition propertyDefinition, DocumentElement initialValueEvaluationCaller = null)
        {
            StylePropertyBase stylePropertyBase = this.GetStyleProperty(propertyDefinition);
            return stylePropertyBase.GetValueAsObject(initialValueEvaluationCaller);
        }

        /// <summary>
        /// Returns null for a value that is not local, so a null result doesn't tell an unset
        /// property from a local null.
        /// </summary>
        internal object GetLocalPropertyValue(IStylePropertyDefinition propertyDefinition)
        {
            StylePropertyBase stylePropertyBase = this.GetStyleProperty(propertyDefinition);
            if (stylePropertyBase.ValueSource == RadValueSource.Local)
            {
                return stylePropertyBase.GetValueAsObject(null);
            }

            return null;
        }

        /// <summary>
        /// Pairs with EnableDocumentElementStyleNameChanged. Until that is called, StyleName
        /// changes raise only the changing notification.
        /// </summary>
        internal void DisableDocumentElementStyleNameChanged()
        {
            this.suppressDocumentElementStyleNameChanged = true;
        }

        internal void EnableDocumentElementStyleNameChanged()
        {
            this.suppressDocumentElementStyleNameChanged = false;
        }

        internal void SaveOriginalProperties(RevisionInfo info)
        {
            // Only element-owned, live properties can start tracking. Style-owned properties and
            // snapshots throw.
            Guard.ThrowExceptionIfNull(this.OwnerDocumentElement, "OwnerDocumentElement");

            if (this.IsOriginalProperties)
            {
                throw new InvalidOperationException("Cannot save original properties");
            }

            // The snapshot is taken only on the first call. Later calls keep the earliest values
            // and only replace RevisionInfo, so comparisons stay against the state before tracking
            // began.
            if (this.OriginalProperties == null)
            {
                this.OriginalProperties = this.CreateInstance();
                this.OriginalProperties.CopyPropertiesFrom(this);
                // Assigning OriginalProperties has already flagged the copy, so this StyleName
                // assignment raises no document notification. RealStyleName keeps a default
                // style's name too.
                this.OriginalProperties.StyleName = this.RealStyleName;
                this.OriginalProperties.IsOriginalProperties = true;
            }

            this.RevisionInfo = info;
            // The root document's revisions cache is rebuilt whenever revision state is saved or
            // cleared here.
            this.InvalidateDocumentRevisions();
        }

        internal void ClearRevisionInfo()
        {
            // Drops both the RevisionInfo and the snapshot, then invalidates the document's
            // revisions cache.
            this.RevisionInfo = null;
            this.OriginalProperties = null;
            this.InvalidateDocumentRevisions();
        }

        private void InvalidateDocumentRevisions()
        {
            // Has an effect only when the properties are element-owned and the element belongs to
            // a root document.
            if (this.OwnerDocumentElement != null)
            {
                RadDocument radFlowDocument = this.OwnerDocumentElement.GetRootDocument();
                if (radFlowDocument != null)
                {
                    radFlowDocument.InvalidateRevisionsCache();
                }
            }
        }

        internal bool ShouldClearRevisionInfo()
        {
            // True when tracked changes have been undone. For example, Bold is set locally and
            // then cleared, and the name is unchanged: the local sets and values match the
            // snapshot again. Short-circuiting keeps OriginalProperties from being read when there
            // are no revisions.
            bool result = this.HasRevisions
                && this.RealStyleName == this.OriginalProperties.RealStyleName
                && this.HasSameLocalValues(this.OriginalProperties);

            return result;
        }

        internal bool HasSameLocalValues(DocumentElementPropertiesBase other)
        {
            // Compares only local values. First the sets of locally set definitions must match,
            // then each value must match with object.Equals. For example, local {Bold} against
            // {Bold, Italic} fails on count, and equal counts with an empty difference mean
            // identical sets.
            HashSet<IStylePropertyDefinition> thisLocalProperties = new HashSet<IStylePropertyDefinition>();

            foreach (StylePropertyBase prop in this.StyleProperties)
            {
                if (prop.ValueSource == RadValueSource.Local)
                {
                    thisLocalProperties.Add(prop.PropertyDefinition);
                }
            }

            HashSet<IStylePropertyDefinition> otherLocalProperties = new HashSet<IStylePropertyDefinition>();

            foreach (StylePropertyBase prop in other.StyleProperties)
            {
                if (prop.ValueSource == RadValueSource.Local)
                {
                    otherLocalProperties.Add(prop.PropertyDefinition);
                }
            }

            if (thisLocalProperties.Count != otherLocalProperties.Count)
            {
                return false;
            }

            thisLocalProperties.ExceptWith(otherLocalProperties);

            if (thisLocalProperties.Count != 0)
            {
                return false;
            }

            foreach (IStylePropertyDefinition definition in otherLocalProperties)
            {
                if (!object.Equals(this.GetLocalPropertyValue(definition), other.GetLocalPropertyValue(definition)))
                {
                    return false;
                }
            }

            return true;
        }

        private string RevealStyleFormatting(StyleDefinition styleDefinition)
        {
            StringBuilder reveal = new StringBuilder();

            List<string> revealed = new List<string>();

            // Walks the BasedOn chain from the given style up to its root and records each style's
            // paragraph and span formatting. The list is then reversed so the base style's text
            // comes first.
            for (; styleDefinition != null; styleDefinition = styleDefinition.BasedOn)
            {
                reveal = new StringBuilder();

                reveal.AppendLine("Style.ParagraphProperties:");
                reveal.AppendLine(styleDefinition.ParagraphProperties.ToString());

                reveal.AppendLine("Style.SpanProperties:");
                reveal.Append(styleDefinition.SpanProperties.ToString());

                revealed.Add(reveal.ToString());
            }

            revealed.Reverse();

            reveal = new StringBuilder();

            foreach (string item in revealed)
            {
                reveal.AppendLine(item);
            }

            return reveal.ToString();
        }
        /// <summary>
        /// Provides a formated string with information about the currently locally set properties.
        /// </summary>
        internal string RevealRevisionFormatting()
        {
            StringBuilder reveal = new StringBuilder();
            List<StylePropertyBase> changedProperties = this.GetChangedProeprties();
            // The current name is shown only when it differs from the snapshot's. It is followed
            // by ", " only if property items come after it.
            if (this.styleName != this.OriginalProperties.styleName)
            {
                reveal.Append(string.Format("{0}", this.styleName));

                if (changedProperties.Count > 0)
                {
                    reveal.Append(", ");
                }
            }

            // Items are joined with ", " and no trailing separator. With no changes the loop
            // doesn't run and lastItemIndex is -1.
            int lastItemIndex = changedProperties.Count - 1;

            for (int i = 0; i <= lastItemIndex; i++)
            {
                reveal.Append(string.Format("{1}", changedProperties[i].PropertyDefinition.PropertyName, changedProperties[i].GetValueAsObject(null)));

                if (i < lastItemIndex)
                {
                    reveal.Append(", ");
                }
            }

            return reveal.ToString();
        }

        private List<StylePropertyBase> GetChangedProeprties()
        {
            List<StylePropertyBase> changedProperties = new List<StylePropertyBase>();

            // Compares every registered property with its counterpart in the snapshot, which must
            // be set and have the same definitions. A differing value source counts as a change
            // even when the effective value is the same, for example a property made local with
            // the value it already inherited.
            foreach (StylePropertyBase props in this.StyleProperties)
            {
                StylePropertyBase orignalProperty = this.OriginalProperties.GetStyleProperty(props.PropertyDefinition);

                object orignalValue = orignalProperty.GetValueAsObject(null);
                object thisValue = props.GetValueAsObject(null);

                if (props.ValueSource != orignalProperty.ValueSource)
                {
                    changedProperties.Add(props);
                }
                else if (!object.Equals(orignalValue, thisValue))
                {
                    changedProperties.Add(props);
                }
            }

            return changedProperties;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            StringBuilder reveal = new StringBuilder();

            // Style-owned properties show the style name and its BasedOn name, or "null".
            // Otherwise an element owner is assumed, and its type name and full style chain are
            // shown. Local values are then listed, indented by three spaces.
            if (this.OwnerStyle != null)
            {
                reveal.AppendLine(string.Format("StyleName: '{0}'; Based On: '{1}';", this.OwnerStyle.Name, this.OwnerStyle.BasedOn != null ? ownerStyle.BasedOn.Name : "null"));
            }
            else
            {
                reveal.AppendLine(string.Format("{0}", this.OwnerDocumentElement.GetType().Name));

                if (this.OwnerDocumentElement.Style != null)
                {
                    reveal.Append(RevealStyleFormatting(this.OwnerDocumentElement.Style));
                }
            }

            foreach (StylePropertyBase props in this.StyleProperties)
            {
                if (props.ValueSource == RadValueSource.Local)
                {
                    reveal.AppendLine(string.Format("   {0}: {1}", props.PropertyDefinition.PropertyName, props.GetValueAsObject(null)));
                }
            }

            return reveal.ToString();
        }

        /// <summary>
        /// Clears all properties without revisions.
        /// </summary>
        public void ClearProperties()
        {
            // Clears every registered value. The style, style name and revision state are left
            // unchanged.
            foreach (StylePropertyBase style in this.StyleProperties)
            {
                style.ClearValue();
            }
        }

        /// <summary>
        /// Calls <see cref="StylePropertyBase.ParentChangingCallback"/> for all style properties.
        /// </summary>
        internal void ParentChangingCallback()
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.ParentChangingCallback();
            }
        }

        /// <summary>
        /// Calls <see cref="StylePropertyBase.ParentChangedCallback"/> for all style properties.
        /// </summary>
        internal void ParentChangedCallback()
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.ParentChangedCallback();
            }
        }

        /// <summary>
        /// Calls <see cref="StylePropertyBase.ParentStylePropertyChangedCallback"/> for all style properties.
        /// </summary>
        internal void ParentStylePropertyChangedCallback(IStylePropertyDefinition propertyDefinition, object oldValue)
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.ParentStylePropertyChangedCallback(propertyDefinition, oldValue);
            }
        }

        /// <summary>
        /// Calls <see cref="StylePropertyBase.ParentStyleChangingCallback"/> for all style properties.
        /// </summary>
        internal void ParentStyleChangingCallback()
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.ParentStyleChangingCallback();
            }
        }

        /// <summary>
        /// Calls <see cref="StylePropertyBase.ParentStyleChangedCallback"/> for all style properties.
        /// </summary>
        internal void ParentStyleChangedCallback()
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.ParentStyleChangedCallback();
            }
        }

        /// <summary>
        /// Calls <see cref="StylePropertyBase.StyleChangingCallback"/> for all style properties.
        /// </summary>
        internal void StyleChangingCallback()
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.StyleChangingCallback();
            }
        }

        /// <summary>
        /// Calls <see cref="StylePropertyBase.StyleChangedCallback"/> for all style properties.
        /// </summary>
        internal void StyleChangedCallback()
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.StyleChangedCallback();
            }
        }

        /// <summary>
        /// The changed definition goes to every registered property, and each property decides
        /// whether it is affected.
        /// </summary>
        internal void StylePropertyValueChangingCallback(IStylePropertyDefinition propertyDefinition)
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.StylePropertyValueChangingCallback(propertyDefinition);
            }
        }

        internal void StylePropertyValueChangedCallback(IStylePropertyDefinition propertyDefinition)
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.StylePropertyValueChangedCallback(propertyDefinition);
            }
        }

        /// <summary>
        /// Calls <see cref="StylePropertyBase.DocumentChangedCallback"/> for all style properties.
        /// </summary>
        internal void DocumentChangedCallback()
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.DocumentChangedCallback();
            }
        }

        /// <summary>
        /// Calls <see cref="StylePropertyBase.DocumentChangingCallback"/> for all style properties.
        /// </summary>
        internal void DocumentChangingCallback()
        {
            foreach (StylePropertyBase property in this.StyleProperties)
            {
                property.DocumentChangingCallback();
            }
        }

        #region IElementWithStyle members

        void IElementWithStyle.StyleNameChanged()
        {
            // Assumes a style is assigned. Only the stored name is refreshed, and no notifications
            // are raised.
            this.styleName = this.Style.Name ?? string.Empty;
        }

        void IElementWithStyle.OnStyleRemovedFromDocument()
        {
            // Drops the style with the changing/changed callbacks, but keeps the stored name and
            // doesn't call RadDocument.OnElementStyleChanged.
            if (this.style != null)
            {
                this.OnStyleChanging();
                this.style = null;
                this.OnStyleChanged();
            }
        }

        void IElementWithStyle.StylePropertyChanging(object sender, StylePropertyChangeEventArgs args)
        {
            this.StylePropertyValueChangingCallback(args.PropertyDefinition);
        }

        void IElementWithStyle.StylePropertyChanged(object sender, StylePropertyChangeEventArgs args)
        {
            // Order: this instance's properties first, then the owner element (live properties
            // only), then the subclass hook.
            this.StylePropertyValueChangedCallback(args.PropertyDefinition);

            if (!this.IsOriginalProperties)
            {
                this.OwnerDocumentElement.OnStylePropertyChanged(args);
            }

            this.OnStylePropertyChangedOverride(args);
        }

        /// <summary>
        /// The explicit getter returns the stored name without default-style masking. The setter
        /// goes through the public StyleName setter and its notifications.
        /// </summary>
        string IElementWithStyle.StyleName
        {
            get
            {
                return this.styleName;
            }
            set
            {
                this.StyleName = value;
            }
        }
        #endregion

        private void OnStyleChanged(StyleDefinition oldStyle, StyleDefinition newStyle)
        {
            // Turns a style swap into per-property change events, one for each difference between
            // the old and new style. The subclass hook thus handles a style swap like individual
            // style property changes.
            IEnumerable<StylePropertyChangeEventArgs> diff = StyleDefinition.GetDifference(oldStyle, newStyle);
            foreach (StylePropertyChangeEventArgs arg in diff)
            {
                this.OnStylePropertyChangedOverride(arg);
            }
        }

        /// <summary>
        /// No-op by default. Overrides receive both direct style property changes and the diffs
        /// from a style swap.
        /// </summary>
        protected virtual void OnStylePropertyChangedOverride(StylePropertyChangeEventArgs args)
        {
        }

        /// <summary>
        /// Property callbacks run before the owner element's notification, and snapshots skip the
        /// owner entirely. OnStyleChanging below follows the same order.
        /// </summary>
        protected virtual void OnStyleChanged()
        {
            this.StyleChangedCallback();
            if (!this.IsOriginalProperties)
            {
                this.OwnerDocumentElement.OnStyleChanged();
            }
        }

        protected virtual void OnStyleChanging()
        {
            this.StyleChangingCallback();
            if (!this.IsOriginalProperties)
            {
                this.OwnerDocumentElement.OnStyleChanging();
            }
        }

        protected virtual void ValidateStyleType(StyleDefinition value)
        {
            // The base throws for any style, so a subclass must override this to support styles.
            throw new InvalidOperationException(string.Format("DocumentElements of type {0} don't support styles", this.GetType().Name));
        }

        private void VerifySupportStyle()
        {
            if (this.OwnerStyle != null ||
              this.OwnerDocumentElement == null)
            {
                throw new InvalidOperationException("Element does not support style");
            }
        }

        internal static bool HasSameChange(DocumentElementPropertiesBase first, DocumentElementPropertiesBase second)
        {
            // Both instances need revisions and the same runtime type, and
            // RevisionInfo.ShouldMerge must accept the pair. Then the changed-property lists must
            // match in count, and each change in first needs a match in second with the same
            // definition and an equal value.
            if (!first.HasRevisions || !second.HasRevisions)
            {
                return false;
            }

            if (first.GetType() != second.GetType())
            {
                return false;
            }

            if (!RevisionInfo.ShouldMerge(first.RevisionInfo, second.RevisionInfo))
            {
                return false;
            }

            List<StylePropertyBase> firstChanges = first.GetChangedProeprties();
            List<StylePropertyBase> secondChanges = second.GetChangedProeprties();

            if (firstChanges.Count != secondChanges.Count)
            {
                return false;
            }

            StylePropertyBase sameProp;
            foreach (StylePropertyBase firstProp in firstChanges)
            {
                sameProp = secondChanges.FirstOrDefault(p => p.PropertyDefinition == firstProp.PropertyDefinition);
                if (sameProp == null)
                {
                    return false;
                }

                if (!object.Equals(firstProp.GetValueAsObject(null), sameProp.GetValueAsObject(null)))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
