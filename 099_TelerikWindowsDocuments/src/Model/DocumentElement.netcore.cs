using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Revisions;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model
{
	/// <summary>
	/// Base class for the document hierarchy.
	/// </summary>
	public abstract class DocumentElement
	{
		private DocumentElement parent;
		private readonly DocumentElementCollection children;
		private LayoutBox firstLayoutBox;
		private DocumentElement cachedParent;
		/// <summary>
		/// Cached types used by CanHaveChildOfType, which runs on every step of
		/// EnumerateChildrenOfType.
		/// </summary>
		private static readonly System.Type ParagraphType = typeof (Paragraph);
		private static readonly System.Type InlineType = typeof (Inline);

		/// <summary>
		/// Gets the index of this element inside its parent's children collection.
		/// </summary>
		public int ChildIndex
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has style.
		/// </summary>
		public bool HasStyle
		{
			get
			{
				return this.Style != null;
			}
		}

		/// <summary>
		/// Gets or sets the style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual StyleDefinition Style
		{
			get
			{
				return this.Properties.Style;
			}
			set
			{
				this.Properties.Style = value;
			}
		}

		internal string RealStyleName
		{
			get
			{
				return this.Properties.RealStyleName;
			}
		}

		/// <summary>
		/// Gets or sets the style name.
		/// </summary>
		[XamlSerializable( "" )]
		public string StyleName
		{
			get
			{
				return this.Properties.StyleName;
			}
			set
			{
				this.Properties.StyleName = value;
			}
		}

		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		[XamlSerializable( "" )]
		public virtual string Tag { get; set; }

		private StyleDefinition defaultSettings;

		/// <summary>
		/// Gets or sets the default style settings.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
#pragma warning disable 618
		[Obsolete( "Use RadDocument's Style property instead." )]
#pragma warning restore 618
		[Browsable( false )]
		public virtual StyleDefinition DefaultStyleSettings
		{
			// Lazily inherits the first non-null value found up the parent chain and then keeps
			// it, so a later change on an ancestor is not seen once a value has been cached.
			get
			{
				if (this.defaultSettings == null && this.parent != null && this.parent.DefaultStyleSettings != null)
				{
					this.defaultSettings = this.parent.DefaultStyleSettings;
				}

				return this.defaultSettings;
			}
			internal set
			{
				if (!object.ReferenceEquals( this.defaultSettings, value ))
				{
					this.defaultSettings = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the associated <see cref="LayoutBox"/>.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public LayoutBox FirstLayoutBox
		{
			get
			{
				this.EnsureFirstLayoutBox();
				return this.firstLayoutBox;
			}
			// Listeners move with the box: the old box is unsubscribed before the swap and the new
			// one subscribed after it, so a replaced box never updates Parent. Setting null clears
			// Parent.
			internal set
			{
				if (!object.ReferenceEquals( this.firstLayoutBox, value ))
				{
					this.DetachFromParentBoxChangeEvents();
					this.firstLayoutBox = value;
					this.AttachToParentBoxChangeEvents();
				}
			}
		}

		internal LayoutBox FirstLayoutBoxActual
		{
			get
			{
				return this.firstLayoutBox;
			}
		}

		/// <summary>
		/// Gets a reference to the last layout box associated with this document element.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public LayoutBox LastLayoutBox
		{
			get
			{
				return this.GetAssociatedLayoutBoxes().LastOrDefault();
			}
		}

		/// <summary>
		/// Gets a value indicating whether <see cref="FirstLayoutBox"/> has been initialized.
		/// </summary>
		protected bool IsFirstLayoutBoxInitialized
		{
			get
			{
				return this.firstLayoutBox != null;
			}
		}

		/// <summary>
		/// Gets the document elements.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		protected DocumentElementCollection DocumentElements
		{
			get
			{
				return this.children;
			}
		}

		/// <summary>
		/// Gets the parent.
		/// </summary>
		public DocumentElement Parent
		{
			get
			{
				if( this.cachedParent != null )
				{
					return this.cachedParent;
				}
				return this.parent;
			}
			internal set
			{
				RadDocument rootDocument = this.GetRootDocument();
				// While the root document is in a structure change, the new parent is only cached
				// and returned by Parent; SetNewParent, with its events and document callbacks,
				// runs later through FlushCachedParent.
				bool isNotInStructureChange = rootDocument == null || !rootDocument.StructureChangeInProgress;
				if( isNotInStructureChange )
				{
					if( !object.ReferenceEquals( this.parent, value ) )
					{
						this.cachedParent = null;
						this.SetNewParent( value );
					}
				}
				else
				{
					//The document is in structure change. The new parent is cached until the end of the structure change.
					this.cachedParent = value;
				}
			}
		}

		/// <summary>
		/// Gets the children.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public DocumentElementCollection Children
		{
			get
			{
				return this.children;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		internal virtual IEnumerable<DocumentElement> HierarchicalChildren
		{
			get
			{
				return this.children;
			}
		}

		/// <summary>
		/// Gets the previous sibling.
		/// </summary>
		public DocumentElement PreviousSibling
		{
			get
			{
				LayoutBox layoutBox = this.FirstLayoutBox;
				DocumentElement documentElement = this;
				if( layoutBox == null )
				{
					return null;
				}

				LayoutBox previousLayoutBox = layoutBox;
				while( previousLayoutBox != null )
				{
					// Consecutive boxes can belong to this same element, as when one element spans
					// several boxes, so the walk continues until a box of a different element is
					// found.
					if( documentElement != previousLayoutBox.AssociatedDocumentElement )
					{
						return previousLayoutBox.AssociatedDocumentElement;
					}

					previousLayoutBox = DocumentStructureCollection.GetPreviousSiblingForDocumentElementOnSamelevel(
						previousLayoutBox, null );
				}
			    return null;
			}
		}

		/// <summary>
		/// Gets the next sibling.
		/// </summary>
		public DocumentElement NextSibling
		{
			get
			{
				LayoutBox layoutBox = this.FirstLayoutBox;
				DocumentElement documentElement = this;
				if( layoutBox == null )
				{
					return null;
				}

				for( LayoutBox nextLayoutBox = layoutBox; nextLayoutBox != null;
					nextLayoutBox = DocumentStructureCollection.GetNextSiblingForDocumentElementOnSameLevel( nextLayoutBox, null ) )
				{
					if( documentElement != nextLayoutBox.AssociatedDocumentElement )
					{
						return nextLayoutBox.AssociatedDocumentElement;
					}
				}
			    return null;
			}
		}

		/// <summary>
		/// Gets or sets the cursor.
		/// </summary>
		public virtual Cursor Cursor { get; set; }

#region Properties

		internal virtual bool UseStyleToEvaluateProperties
		{
			get
			{
				return false;
			}
		}

		internal virtual DocumentElementPropertiesBase Properties
		{
			get
			{
				return EmptyDocumentElementProperties.Instance;
			}
		}

		/// <summary>
		/// Gets or sets the original properties.
		/// </summary>
		[XamlCompositePropertySerializable]
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public DocumentElementPropertiesBase OriginalProperties
		{
			get
			{
				return this.Properties.OriginalProperties;
			}
			set
			{
				this.Properties.OriginalProperties = value;
				if( this.Properties.OriginalProperties != null )
				{
					this.Properties.OriginalProperties.SetDocumentElementOwner( this );
				}
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable( false )]
		[XamlCompositePropertySerializable]
		public RevisionInfo RevisionInfo
		{
			get
			{
				return Properties.RevisionInfo;
			}
			set
			{
				Properties.RevisionInfo = value;
			}
		}

#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentElement"/> class.
		/// </summary>
		protected DocumentElement()
		{
			this.children = new DocumentElementCollection( this );
			this.Cursor = Cursors.IBeam;
		}

		/// <summary>
		/// Gets the <see cref="StylePropertyBase"/> based on the specified <see cref="IStylePropertyDefinition"/>.
		/// </summary>
		/// <returns>The <see cref="StylePropertyBase"/> if found, null otherwise.</returns>
		public StylePropertyBase GetStyleProperty( IStylePropertyDefinition propertyDefinition )
		{
			return this.Properties.GetStyleProperty( propertyDefinition );
		}

		/// <summary>
		/// Gets the <see cref="StylePropertyBase"/> based on the specified property name.
		/// </summary>
		/// <returns>The <see cref="StylePropertyBase"/> if found, null otherwise.</returns>
		public StylePropertyBase GetStyleProperty( string propertyName )
		{
			return this.Properties.GetStyleProperty( propertyName );
		}

		/// <summary>
		/// A paragraph can only hold inline elements, so searching a paragraph for a type that is
		/// neither an Inline nor a base of Inline cannot match anything. For example, tables inside
		/// a paragraph are never searched for.
		/// </summary>
		private static bool CanHaveChildOfType( System.Type parentType, System.Type childType )
		{
			return !ParagraphType.IsAssignableFrom( parentType ) || 
				   InlineType.IsAssignableFrom( childType ) ||
				   childType.IsAssignableFrom( InlineType );
		}

		/// <summary>
		/// Gets all children of the specified type.
		/// </summary>
		/// <typeparam name="T">Type of children.</typeparam>
		/// <returns>Enumerable with all children of the specified type.</returns>
		public IEnumerable<T> EnumerateChildrenOfType<T>() where T : DocumentElement
		{
			// The element itself is included when it matches, so the result can contain the
			// starting element, and the order is depth-first pre-order.
			if (this is T)
			{
				yield return (T)this;
			}

			if (!CanHaveChildOfType(this.GetType(), typeof (T)))
				yield break;

			foreach( var child in this.Children )
			{
				foreach( var childOfType in child.EnumerateChildrenOfType<T>())
				{
					yield return childOfType;
				}
			}
		}

		/// <summary>
		/// Gets the parent of the specified type.
		/// </summary>
		/// <typeparam name="T">Type of parent.</typeparam>
		/// <returns>Parent of the specified type or null.</returns>
		public T GetParentOfType<T>() where T : DocumentElement
		{
			if (this.Parent == null)
			{
				return null;
			}

			if (this.Parent is T)
			{
				return (T)this.Parent;
			}

			return this.Parent.GetParentOfType<T>();
		}

		/// <summary>
		/// Removes this element from the parent children collection.
		/// </summary>
		internal void Remove()
		{
			// Throws when the element has no parent.
			this.Parent.Children.Remove( this );
		}

		/// <summary>
		/// Creates a new <see cref="LayoutBox"/> and initializes its <see cref="LayoutBox.AssociatedDocumentElement"/> property.
		/// This method performs no caching.
		/// </summary>
		/// <returns>Newly created <see cref="LayoutBox"/>.</returns>
		protected LayoutBox CreateLayoutBox()
		{
			return CreateLayoutBox( null );
		}

		internal void FlushCachedParent()
		{
			if( this.cachedParent != null )
			{
				DocumentElement newParent = this.cachedParent;
				this.cachedParent = null;
				this.SetNewParent( newParent );
			}
		}

		/// <summary>
		/// Order matters: the old document is told it is losing the element and parent-level
		/// listeners are detached before the field changes, then parent-changed work and the
		/// new-document callback run after it. Both documents are resolved before the switch,
		/// because afterwards the old one can no longer be reached through this element.
		/// </summary>
		private void SetNewParent( DocumentElement newParent )
		{
			if (!object.ReferenceEquals(this.parent, newParent))
			{
				DocumentElement oldParent = this.parent;
				RadDocument oldDocument = oldParent != null ? oldParent.GetRootDocument() : null;
				RadDocument newDocument = newParent != null ? newParent.GetRootDocument() : null;

				// Fires only when there was an old document and it differs from the new one;
				// moving to no document or to another document both count.
				this.CheckForRootDocumentChanging(oldDocument, newDocument);
				this.OnParentChanging();

				this.parent = newParent;

				this.OnParentChanged();
				// Fires only when the new document is non-null and differs from the old one, and
				// it recurses over the whole subtree so every descendant is told.
				this.CheckForRootDocumentChanged(oldDocument, newDocument);
			}
		}

		private void CheckForRootDocumentChanged(RadDocument oldDocument, RadDocument newDocument)
		{
			if (newDocument != null && !object.ReferenceEquals(oldDocument, newDocument))
			{
				this.OnDocumentChanged();
			}
		}

		private void CheckForRootDocumentChanging(RadDocument oldDocument, RadDocument newDocument)
		{
			if (oldDocument != null && !object.ReferenceEquals(oldDocument, newDocument))
			{
				this.OnDocumentChanging();
			}
		}

		internal bool HasSameLocalValues(DocumentElement other)
		{
			return this.Properties.HasSameLocalValues(other.Properties);
		}

		/// <summary>
		/// Unlike CopyPropertiesFrom, this first clears every style property on the target, so
		/// values set on the target that the source does not set do not survive the copy.
		/// </summary>
		internal void CreateExactCopy(DocumentElement fromElement)
		{
			if (fromElement == null)
			{
				throw new NullReferenceException("FromElement must not be null.");
			}

			foreach (StylePropertyBase property in this.Properties.StyleProperties)
			{
				property.ClearValue();
			}

			this.CopyPropertiesFrom(fromElement);

			// When properties are resolved through the style, the style object is taken as well as
			// the style name.
			if (this.UseStyleToEvaluateProperties)
			{
				this.Style = fromElement.Style;
			}
		}

		/// <summary>
		/// Copies the properties from the specified element.
		/// </summary>
		/// <param name="fromElement">Element which properties to copy.</param>
		public void CopyPropertiesFrom(DocumentElement fromElement)
		{
			if( fromElement == null )
			{
				throw new NullReferenceException( "FromElement must not be null." );
			}
			// Copying onto itself is refused, because a derived copy could clear the target before
			// reading from the source.
			if( object.ReferenceEquals( fromElement, this ) )
			{
				throw new InvalidOperationException( "Cannot copy properties to element itself." );
			}

			if (this.UseStyleToEvaluateProperties)
			{
				this.StyleName = fromElement.StyleName;
			}
			this.Tag = fromElement.Tag;

			this.CopyPropertiesFromOverride( fromElement );
		}

		/// <summary>
		/// Copies the style properties from the specified style definition.
		/// </summary>
		/// <param name="style">The style.</param>
		public void CopyPropertiesFromStyle( StyleDefinition style )
		{
			foreach ( StylePropertyBase property in this.Properties.StyleProperties )
			{
				// Only values the style actually defines, meaning non-null ones, overwrite the
				// element; properties the style leaves unset keep their current values.
				object valueFromStyle = style.GetPropertyValue( property.PropertyDefinition, null );
				if (valueFromStyle != null)
				{
					property.SetValue( valueFromStyle );
				}
			}
			this.StyleName = style.CurrentStyleName;
		}

		/// <summary>
		/// Extracts the style from the current properties.
		/// </summary>
		/// <returns></returns>
		public StyleDefinition ExtractStyleFromProperties()
		{
			StyleDefinition styleDefinition = new StyleDefinition( this );
			// Stores the effective value of every property, whatever its source, so the result
			// also carries inherited and default values.
			foreach ( StylePropertyBase property in this.Properties.StyleProperties )
			{
				styleDefinition.SetPropertyValue( property.PropertyDefinition, property.GetValueAsObject( null ) );
			}

			styleDefinition.CurrentStyleName = this.StyleName;
			return styleDefinition;
		}


		/// <summary>
		/// Extracts the style from the current local properties.
		/// </summary>
		public StyleDefinition ExtractStyleFromLocalProperties()
		{
			StyleDefinition styleDefinition = new StyleDefinition( this );
			foreach (StylePropertyBase property in this.Properties.StyleProperties)
			{
				if( property.ValueSource == RadValueSource.Local )
				{
					styleDefinition.SetPropertyValue( property.PropertyDefinition, property.GetValueAsObject( null ) );
				}
			}

			// An explicit StyleName wins; otherwise the name of the applied Style is used, and the
			// name stays unset when neither is present.
			if( !string.IsNullOrEmpty( this.StyleName ) )
			{
				styleDefinition.CurrentStyleName = this.StyleName;
			}
			else if( this.Style != null )
			{
				styleDefinition.CurrentStyleName = this.Style.CurrentStyleName;
			}

			return styleDefinition;
		}

		/// <summary>
		/// Invalidates the Arrange of the associated LayoutBoxes.
		/// </summary>
		protected void InvalidateAssociatedBoxesArrange()
		{
			// A detached element that is not the document itself has no layout to update, so
			// invalidation is skipped.
			if (!(this is RadDocument) && this.Parent == null)
			{
				return;
			}

			foreach( LayoutBox layoutBox in this.GetAssociatedLayoutBoxes() )
			{
				layoutBox.InvalidateArrangeUpToTheRoot();
			}
		}

		/// <summary>
		/// Invalidates the Measure of the associated LayoutBoxes.
		/// </summary>
		protected void InvalidateAssociatedBoxesMeasure()
		{
			if( !( this is RadDocument ) && this.Parent == null )
			{
				return;
			}

			foreach( LayoutBox layoutBox in this.GetAssociatedLayoutBoxes() )
			{
				layoutBox.InvalidateMeasureUpToTheRoot();
			}
		}

		/// <summary>
		/// Invalidates the Measure and Arrange of the associated LayoutBoxes.
		/// </summary>
		public void InvalidateAssociatedBoxesLayout()
		{
			if( !( this is RadDocument ) && this.Parent == null )
			{
				return;
			}

			foreach (LayoutBox layoutBox in this.GetAssociatedLayoutBoxes())
			{
				layoutBox.InvalidateMeasureUpToTheRoot();
				layoutBox.InvalidateArrangeUpToTheRoot();
			}
		}

		/// <summary>
		/// Creates a new <see cref="LayoutBox"/> and optionally initializes its <see cref="LayoutBox.AssociatedDocumentElement"/> property.
		/// </summary>
		/// <param name="documentCollection">If not null, the <see cref="LayoutBox.AssociatedDocumentElement"/> is set to this <see cref="DocumentElement"/>.</param>
		/// <returns>Newly created <see cref="LayoutBox"/>.</returns>
		public abstract LayoutBox CreateLayoutBox( DocumentStructureCollection documentCollection );

		/// <summary>
		/// Gets all associated <see cref="LayoutBox" />-es.
		/// </summary>
		/// <returns>All associated <see cref="LayoutBox" />-es.</returns>
		public IEnumerable<LayoutBox> GetAssociatedLayoutBoxes()
		{
			// Yields nothing until a first box exists, and so never creates one. The walk stops at
			// the first box that belongs to another element.
			if( !this.IsFirstLayoutBoxInitialized )
			{
				yield break;
			}

			LayoutBox currentLayoutBox = this.FirstLayoutBox;
			while( currentLayoutBox != null && currentLayoutBox.AssociatedDocumentElement == this )
			{
				yield return currentLayoutBox;
				currentLayoutBox = DocumentStructureCollection.GetNextAssociatedLayoutBox( currentLayoutBox, this );
			}
		}

		internal void FinalizeRemoval()
		{
			this.OnRemoved();
			this.FirstLayoutBox = null;
		}

		/// <summary>
		/// Reading FirstLayoutBox creates a box on demand; IsFirstLayoutBoxInitialized and
		/// FirstLayoutBoxActual read the field without creating one.
		/// </summary>
		internal void EnsureFirstLayoutBox()
		{
			if( this.firstLayoutBox == null )
			{
				this.firstLayoutBox = this.CreateLayoutBox();
				this.AttachToParentBoxChangeEvents();
			}
		}

		/// <summary>
		/// The parent is taken from the layout tree: each time the first box is reparented, Parent
		/// follows the element associated with the box's new parent. With no first box the parent
		/// is cleared.
		/// </summary>
		private void AttachToParentBoxChangeEvents()
		{
			if( this.firstLayoutBox != null )
			{
				this.firstLayoutBox.ParentChanged += this.FirstLayoutBox_ParentChanged;
				this.UpdateParent();
			}
			else
			{
				this.Parent = null;
			}
		}

		private void DetachFromParentBoxChangeEvents()
		{
			if( this.firstLayoutBox != null )
			{
				this.firstLayoutBox.ParentChanged -= this.FirstLayoutBox_ParentChanged;
			}
		}

		private void FirstLayoutBox_ParentChanged( object sender, EventArgs e )
		{
			this.UpdateParent();
		}

		private void UpdateParent()
		{
			if( this.firstLayoutBox != null && this.firstLayoutBox.Parent != null )
			{
				DocumentElement tix = this.firstLayoutBox.Parent.AssociatedDocumentElement;
				this.Parent = tix;
			}
		}

		internal DocumentElement CreateElementCopy()
		{
			DocumentElement element = this.CreateNewElementInstance();
			element.CopyPropertiesFrom( this );
			return element;
		}

		protected abstract DocumentElement CreateNewElementInstance();
		protected abstract void CopyPropertiesFromOverride( DocumentElement fromElement );

		/// <summary>
		/// Gets the <see cref="RadDocument"/> this element resides in.
		/// </summary>
		/// <returns>Returns the <see cref="RadDocument"/> this element resides in.</returns>
		public RadDocument GetRootDocument()
		{
			if( this.firstLayoutBox == null )
			{
				return null;
			}
			return this.firstLayoutBox.GetRootDocument();
		}

		/// <summary>
		/// Inline content is copied along with the properties, so a shallow copy of a span keeps
		/// its text but no children are copied.
		/// </summary>
		private static DocumentElement CreateShallowCopy( DocumentElement documentElement )
		{
			var copy = documentElement.CreateElementCopy();
			if( copy is Inline )
			{
				( ( Inline )copy ).CopyContentFrom( ( Inline )documentElement );
			}

			return copy;
		}

		/// <summary>
		/// Children are copied recursively through the virtual CreateDeepCopy, so overrides in
		/// derived types apply at every level.
		/// </summary>
		private static DocumentElement CreateDeepCopy( DocumentElement root )
		{
			var copy = root.CreateShallowCopy();
			foreach( var documentElement in root.Children )
			{
				var child = documentElement.CreateDeepCopy();
				copy.Children.Add( child );
			}
			return copy;
		}

		/// <summary>
		/// Creates a deep copy of this element and all its children.
		/// </summary>
		/// <returns>Returns a deep copy of this element and all its children.</returns>
		public virtual DocumentElement CreateDeepCopy()
		{
			DocumentElement returnElement = CreateDeepCopy( this );
			return returnElement;
		}

		/// <summary>
		/// Creates a shallow copy of this element.
		/// </summary>
		/// <returns>Returns a shallow copy of this element.</returns>
		public virtual DocumentElement CreateShallowCopy()
		{
			DocumentElement returnElement = CreateShallowCopy( this );
			return returnElement;
		}

		internal void SaveOriginalProperties(RevisionInfo info)
		{
			this.Properties.SaveOriginalProperties(info);
		}

		internal virtual void ClearRevisionInfo()
		{
			this.Properties.ClearRevisionInfo();
		}

		/// <summary>
		/// Drops the first box when it now belongs to another element. Reading FirstLayoutBox here
		/// creates a box if none exists yet.
		/// </summary>
		internal void UnassociateFromFirstLayoutBoxIfNecessary()
		{
			if (this.FirstLayoutBox.AssociatedDocumentElement != this)
			{
				this.FirstLayoutBox = null;
			}
		}

		internal void SetPropertyValue( IStylePropertyDefinition propertyDefinition, object value )
		{
			StylePropertyBase styleProperty = this.GetStyleProperty( propertyDefinition );
			if( styleProperty != null )
			{
				styleProperty.SetValue( value );
			}
		}

		/// <summary>
		/// Returns null both for an unsupported definition and for a value that is not set locally,
		/// so the two cases cannot be told apart.
		/// </summary>
		internal object GetLocalPropertyValue( IStylePropertyDefinition propertyDefinition )
		{
			StylePropertyBase styleProperty = this.GetStyleProperty( propertyDefinition );
			if( styleProperty != null && styleProperty.ValueSource == RadValueSource.Local )
			{
				return styleProperty.GetValueAsObject( null );
			}

			return null;
		}

		/// <summary>
		/// Gets the value source of the specified element.
		/// </summary>
		/// <param name="propertyDefinition">The dependency property.</param>
		public RadValueSource GetPropertyValueSource( IStylePropertyDefinition propertyDefinition )
		{
			// No null check is made, so a definition this element does not support throws instead
			// of returning a value source.
			StylePropertyBase styleProperty = this.GetStyleProperty( propertyDefinition );
			return styleProperty.ValueSource;
		}

		/// <summary>
		/// Clears the value of the specified dependency property.
		/// </summary>
		/// <param name="propertyDefinition">The dependency property.</param>
		public void ClearValue( IStylePropertyDefinition propertyDefinition )
		{
			StylePropertyBase styleProperty = this.Properties.GetStyleProperty( propertyDefinition );
			if (styleProperty != null)
			{
				styleProperty.ClearValue();
			}
		}

		#region Events

		# region Events - Removed

		internal event EventHandler Removed;

		/// <summary>
		/// Called when this element is removed from a document.
		/// </summary>
		protected virtual void OnRemoved()
		{
			if( this.Removed != null )
			{
				this.Removed( this, EventArgs.Empty );
			}
		}

		# endregion

		# region Events - Style Related

		/// <summary>
		/// Occurs when style changing.
		/// </summary>
		public event EventHandler StyleChanging;

		/// <summary>
		/// Called when style changing.
		/// </summary>
		protected internal virtual void OnStyleChanging()
		{
			if( this.StyleChanging != null )
			{
				this.StyleChanging( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// Occurs when style changed.
		/// </summary>
		public event EventHandler StyleChanged;

		/// <summary>
		/// Called when style changed.
		/// </summary>
		protected internal virtual void OnStyleChanged()
		{
			if( this.StyleChanged != null )
			{
				this.StyleChanged( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// Occurs when style property changed.
		/// </summary>
		public event StylePropertyChangeEventHandler StylePropertyChanged;

		/// <summary>
		/// Called when style property changed.
		/// </summary>
		/// <param name="args"></param>
		protected internal virtual void OnStylePropertyChanged( StylePropertyChangeEventArgs args )
		{
			if( this.StylePropertyChanged != null )
			{
				this.StylePropertyChanged( this, args );
			}
		}

		private void AttachToParentEvents()
		{
			if( this.Parent != null )
			{
				this.Parent.StyleChanging += this.Parent_StyleChanging;
				this.Parent.StyleChanged += this.Parent_StyleChanged;
				this.Parent.StylePropertyChanged += this.Parent_StylePropertyChanged;
			}
		}

		private void DetachFromParentEvents()
		{
			if( this.Parent != null )
			{
				this.Parent.StyleChanging -= this.Parent_StyleChanging;
				this.Parent.StyleChanged -= this.Parent_StyleChanged;
				this.Parent.StylePropertyChanged -= this.Parent_StylePropertyChanged;
			}
		}

		private void Parent_StyleChanging( object sender, EventArgs e )
		{
			this.Properties.ParentStyleChangingCallback();
		}

		private void Parent_StyleChanged( object sender, EventArgs e )
		{
			this.Properties.ParentStyleChangedCallback();
		}

		private void Parent_StylePropertyChanged( object sender, StylePropertyChangeEventArgs args )
		{
			this.Properties.ParentStylePropertyChangedCallback( args.PropertyDefinition, args.OldValue );
		}

		# endregion

		# region Events - Parent and Document Changed

		/// <summary>
		/// Occurs when parent changing.
		/// </summary>
		public event EventHandler ParentChanging;

		private DocumentElement oldParent;

		/// <summary>
		/// Called when parent changing.
		/// </summary>
		protected virtual void OnParentChanging()
		{
			// Listeners are detached while parent still holds the old value, and it is saved in
			// oldParent so the add and remove events can be decided after the switch.
			this.DetachFromParentEvents();
			this.oldParent = this.parent;
			this.Properties.ParentChangingCallback();

			if( this.ParentChanging != null )
			{
				this.ParentChanging( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// Occurs when parent changed.
		/// </summary>
		public event EventHandler ParentChanged;

		/// <summary>
		/// Called when parent changed.
		/// </summary>
		protected virtual void OnParentChanged()
		{
			this.Properties.ParentChangedCallback();
			// Subscribes to the new parent's style events so changes to the parent's style reach
			// this element's properties.
			this.AttachToParentEvents();
			if( this.ParentChanged != null )
			{
				this.ParentChanged( this, EventArgs.Empty );
			}

			RaiseRadDocumentAddRemoveDocumentElementEvents();
		}

		private void OnDocumentChanged()
		{
			this.Properties.DocumentChangedCallback();

			foreach( DocumentElement child in this.Children )
			{
				child.OnDocumentChanged();
			}
		}

		private void OnDocumentChanging()
		{
			this.Properties.DocumentChangingCallback();
		}

		/// <summary>
		/// Relies on oldParent, which OnParentChanging stores before the field changes. Going from
		/// no parent to a parent raises Added on the new root, and going from a parent to none
		/// raises Removed on the old root; moving between two parents raises neither.
		/// </summary>
		private void RaiseRadDocumentAddRemoveDocumentElementEvents()
		{
			if( this.oldParent == null )
			{
				// This branch is entered only when a parent is being set, because SetNewParent
				// runs only when the old and new parent differ, so parent is non-null here when
				// oldParent is null.
				RadDocument rootDocument = this.parent.GetRootDocument();
				if( rootDocument != null )
				{
					rootDocument.RaiseDocumentElementAdded( this );
					return;
				}
			}
			else if( this.parent == null )
			{
				RadDocument rootDocument = this.oldParent.GetRootDocument();
				if( rootDocument != null )
				{
					rootDocument.RaiseDocumentElementRemoved( this );
				}
			}
		}

		#endregion

		# region Events - Value Changed

		/// <summary>
		/// Occurs when the value of any dependency property changes.
		/// </summary>
		public event StylePropertyChangeEventHandler PropertyValueChanged;

		/// <summary>
		/// Called when the value of some dependency property changes.
		/// </summary>
		internal virtual void OnPropertyValueChanged( object oldValue, object newValue )
		{
			this.OnPropertyValueChanged( null, oldValue, newValue );
		}

		internal virtual void OnPropertyValueChanged( IStylePropertyDefinition propertyDefinition, object oldValue, object newValue )
		{
			if( propertyDefinition != null )
			{
				// The option flags are independent: one property can invalidate measure, arrange,
				// both or neither. A null definition skips invalidation but the event is still
				// raised.
				if( ( propertyDefinition.PropertyOptions & StylePropertyOptions.AffectsMeasure ) == StylePropertyOptions.AffectsMeasure )
				{
					this.InvalidateAssociatedBoxesMeasureOnPropertyChange();
				}
				if( ( propertyDefinition.PropertyOptions & StylePropertyOptions.AffectsArrange ) == StylePropertyOptions.AffectsArrange )
				{
					this.InvalidateAssociatedBoxesArrange();
				}
			}

			if( this.PropertyValueChanged != null )
			{
				this.PropertyValueChanged( this, new StylePropertyChangeEventArgs( propertyDefinition, oldValue, newValue ) );
			}
		}

		private void InvalidateAssociatedBoxesMeasureOnPropertyChange( )
		{
			if ( !( this is RadDocument ) && this.Parent == null )
			{
				return;
			}

			RadDocument rootDocument = this.GetRootDocument();
			// A measure-affecting change that arrives while the document layout box is measuring
			// takes the narrower invalidation path.
			if( rootDocument != null && rootDocument.DocumentLayoutBox.IsMeasureInProgress )
			{
				this.InvalidateAssociatedBoxesMeasureWhileDocumentIsInMeasure();
				return;
			}
			this.InvalidateAssociatedBoxesMeasure();
		}

		/// <summary>
		/// During a document measure only the first box is invalidated up to the root, since the
		/// walk upward from one box already covers the shared ancestors; the rest are invalidated
		/// locally, and span boxes also drop their measured text.
		/// </summary>
		private void InvalidateAssociatedBoxesMeasureWhileDocumentIsInMeasure()
		{
			bool first = true;
			foreach( LayoutBox layoutBox in this.GetAssociatedLayoutBoxes() )
			{
				if( first )
				{
					//Measure the first box up to root.
					layoutBox.InvalidateMeasureUpToTheRoot();
					first = false;
					continue;
				}

				layoutBox.InvalidateMeasure();
				if( layoutBox is SpanLayoutBox )
				{
					( ( SpanLayoutBox )layoutBox ).InvalidateTextMeasure();
				}
			}
		}
		# endregion

		#endregion

		#region Validate

		internal virtual void OnInvalidateMeasure()
		{
			this.InvalidateChildIndexes();
		}

		private void InvalidateChildIndexes()
		{
			this.areChildIndexesValid = false;
		}

		/// <summary>
		/// Indexes are rebuilt from zero in collection order, and only when invalidated, which
		/// happens on OnInvalidateMeasure. The recursion lets each child skip its own subtree when
		/// that is still valid.
		/// </summary>
		internal void UpdateChildIndexes()
		{
			if( this.areChildIndexesValid )
			{
				return;
			}

			int i = 0;
			foreach( DocumentElement child in this.children )
			{
				child.ChildIndex = i++;
				child.UpdateChildIndexes();
			}

			this.areChildIndexesValid = true;
		}

		private bool areChildIndexesValid;

		#endregion
	}
}
