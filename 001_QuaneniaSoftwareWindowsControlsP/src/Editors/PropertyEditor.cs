using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>Represents a <see cref="PropertyGrid"/> property editor.</summary>
	public class PropertyEditor {

		private PropertyEditorStyleCollection nameStyles;
		private PropertyEditorStyleCollection valueStyles;
		private DataTemplate          nameTemplate;
		private object                nameTemplateKey;
		private DataTemplateSelector  nameTemplateSelector;
		private string				  propertyName;
		private Type				  propertyType;
		private DataTemplate          valueTemplate;
		private object                valueTemplateKey;
		private DataTemplateSelector  valueTemplateSelector;

		#region Constructor

		/// <summary>Initializes a new instance of the <see cref="PropertyEditor"/> class.</summary>
		public PropertyEditor() {
		}

		/// <summary>Initializes a new instance of the <see cref="PropertyEditor"/> class.</summary>
		/// <param name="propertyName">The name of the property that can be edited by the new <see cref="PropertyEditor"/>.</param>
		/// <param name="valueTemplateKey">The key to the value template.</param>
		public PropertyEditor(string propertyName, ResourceKey valueTemplateKey)
			: this(propertyName, null, valueTemplateKey, null) {
		}

		/// <summary>Initializes a new instance of the <see cref="PropertyEditor"/> class.</summary>
		/// <param name="propertyType">The type of the property that can be edited by the new <see cref="PropertyEditor"/>.</param>
		/// <param name="valueTemplateKey">The key to the value template.</param>
		public PropertyEditor(Type propertyType, ResourceKey valueTemplateKey)
			: this(null, propertyType, valueTemplateKey, null) {
		}

		/// <summary>Initializes a new instance of the <see cref="PropertyEditor"/> class.</summary>
		/// <param name="propertyName">The name of the property that can be edited by the new <see cref="PropertyEditor"/>.</param>
		/// <param name="propertyType">The type of the property that can be edited by the new <see cref="PropertyEditor"/>.</param>
		/// <param name="valueTemplateKey">The key to the value template.</param>
		public PropertyEditor(string propertyName, Type propertyType, ResourceKey valueTemplateKey)
			: this(propertyName, propertyType, valueTemplateKey, null) {
		}

		/// <summary>Initializes a new instance of the <see cref="PropertyEditor"/> class.</summary>
		/// <param name="propertyName">The name of the property that can be edited by the new <see cref="PropertyEditor"/>.</param>
		/// <param name="propertyType">The type of the property that can be edited by the new <see cref="PropertyEditor"/>.</param>
		/// <param name="valueTemplateKey">The key to the value template.</param>
		/// <param name="nameTemplateKey">The key to the name template.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public PropertyEditor(string propertyName, Type propertyType, ResourceKey valueTemplateKey, ResourceKey nameTemplateKey) {
			PropertyName = propertyName;
			PropertyType = propertyType;
			ValueTemplateKey = valueTemplateKey;
			NameTemplateKey = nameTemplateKey;
		}
		#endregion

		#region Public methods
		/// <summary>Gets the match order of the <see cref="PropertyEditor"/> versus another <see cref="PropertyEditor"/>.</summary>
		/// <param name="target">The target <see cref="PropertyEditor"/>.</param>
		/// <returns>The match order where 0 is the best match.</returns>
		public int GetMatchOrder(PropertyEditor target) {
			if (target == null)
				return int.MaxValue;
			return this.GetMatchOrder(target.PropertyName, target.PropertyType);
		}

		/// <summary>Gets the match order of the <see cref="PropertyEditor"/> versus another <see cref="PropertyEditor"/>.</summary>
		/// <param name="name">The target property name.</param>
		/// <param name="type">The target property type.</param>
		/// <returns>The match order where 0 is the best match.</returns>
		public int GetMatchOrder(string name, Type type) {
			// Check name and type both set
			if ((PropertyName != null) && (PropertyType != null)) {
				if (PropertyName != name)
					return int.MaxValue;
				if (PropertyType == type)
					return 0;
				if ((type != null) && (type.IsSubclassOf(PropertyType)))
					return 1;
				return int.MaxValue;
			}
			
			// Check matching name
			if (PropertyName != null)
				return ((PropertyName == name) ? 2 : int.MaxValue);
			
			// Check no name/no type
			if (PropertyType == null)
				return 5;
			
			// Check matching type
			if (PropertyType == type)
				return 3;
			
			// Check inheritance type
			if ((type != null) && (type.IsSubclassOf(PropertyType)))
				return 4;
			
			return int.MaxValue;
		}
		#endregion

		#region Public properties
		/// <summary>Gets a value indicating whether the <see cref="PropertyEditor"/> is valid.</summary>
		/// <value>true if the <see cref="PropertyEditor"/> is valid; otherwise false.</value>
		public bool IsValid {
			get { return ((PropertyName != null) || (PropertyType != null)); }
		}

		/// <summary>Gets the styles that are applied to the name element of a property editor.</summary>
		/// <value>A <see cref="PropertyEditorStyleCollection"/> object.</value>
		public virtual PropertyEditorStyleCollection NameStyles {
			get {
				if (nameStyles == null)
					nameStyles = new PropertyEditorStyleCollection();
				return nameStyles;
			}
		}

		/// <summary>Gets or sets the template used to draw the name element of a property editor.</summary>
		/// <value>A <see cref="DataTemplate"/> object.</value>
		public virtual DataTemplate NameTemplate {
			get { return this.nameTemplate; }
			set { this.nameTemplate = value; }
		}

		/// <summary>Gets or sets the template key used to draw the name element of a property editor.</summary>
		/// <value>An <see cref="Object"/> object.</value>
		public virtual object NameTemplateKey {
			get { return this.nameTemplateKey; }
			set { this.nameTemplateKey = value; }
		}

		/// <summary>Gets or sets the <see cref="DataTemplateSelector"/> used to draw the name element of a property editor.</summary>
		/// <value>A <see cref="DataTemplateSelector"/> object.</value>
		public virtual DataTemplateSelector NameTemplateSelector {
			get { return this.nameTemplateSelector; }
			set { this.nameTemplateSelector = value; }
		}

		/// <summary>Gets or sets the name of the property.</summary>
		/// <value>A <see cref="String"/> object.</value>
		public string PropertyName {
			get { return this.propertyName; }
			set { this.propertyName = value; }
		}

		/// <summary>Gets or sets the type of the property.</summary>
		/// <value>A <see cref="Type"/> object.</value>
		public Type PropertyType {
			get { return this.propertyType; }
			set { this.propertyType = value; }
		}

		/// <summary>Gets the styles that are applied to the value element of a property editor.</summary>
		/// <value>A <see cref="PropertyEditorStyleCollection"/> object.</value>
		public virtual PropertyEditorStyleCollection ValueStyles {
			get {
				if (valueStyles == null)
					valueStyles = new PropertyEditorStyleCollection();
				return valueStyles;
			}
		}

		/// <summary>Gets or sets the template used to draw the value element of a property editor.</summary>
		/// <value>A <see cref="DataTemplate"/> object.</value>
		public virtual DataTemplate ValueTemplate {
			get { return this.valueTemplate; }
			set { this.valueTemplate = value; }
		}

		/// <summary>Gets or sets the template key used to draw the value element of a property editor.</summary>
		/// <value>An <see cref="Object"/> object.</value>
		public virtual object ValueTemplateKey {
			get { return this.valueTemplateKey; }
			set { this.valueTemplateKey = value; }
		}

		/// <summary>Gets or sets the <see cref="DataTemplateSelector"/> used to draw the value element of a property editor.</summary>
		/// <value>A <see cref="DataTemplateSelector"/> object.</value>
		public virtual DataTemplateSelector ValueTemplateSelector {
			get { return this.valueTemplateSelector; }
			set { this.valueTemplateSelector = value; }
		}
		#endregion
	}
}
