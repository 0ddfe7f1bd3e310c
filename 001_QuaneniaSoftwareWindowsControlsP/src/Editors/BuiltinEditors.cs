using System;
using System.Windows;
using System.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {

	/// <summary>Represents a set of ootb <see cref="PropertyEditor"/> instances for various property types.</summary>
	public static class BuiltinEditors {

		private static ComponentResourceKey propertyEditorsModifierKey;
		private static ComponentResourceKey textBlockNameTemplateKey;
		private static ComponentResourceKey brushValueTemplateKey;
		private static ComponentResourceKey checkBoxValueTemplateKey;
		private static ComponentResourceKey comboBoxStringValueTemplateKey;
		private static ComponentResourceKey comboBoxValueTemplateKey;
		private static ComponentResourceKey dialogTextBoxValueTemplateKey;
		private static ComponentResourceKey dynamicStringValueTemplateKey;
		private static ComponentResourceKey dynamicValueTemplateKey;
		private static ComponentResourceKey radioButtonListStringValueTemplateKey;
		private static ComponentResourceKey radioButtonListValueTemplateKey;
		private static ComponentResourceKey textBoxValueTemplateKey;
		private static ComponentResourceKey threeStateCheckBoxValueTemplateKey;
		private static ResourceKey defaultNameTemplateKey;
		private static ResourceKey defaultValueTemplateKey;
		private static PropertyEditorCollection propertyEditors;

		/// <summary>Gets the key to the property editors modifier.</summary>
		public static ResourceKey PropertyEditorsModifierKey {
			get {
				if (propertyEditorsModifierKey == null)
					propertyEditorsModifierKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.PropertyEditorsModifierKey);
				return propertyEditorsModifierKey;
			}
		}

		/// <summary>Gets the key to the text block name template.</summary>
		public static ResourceKey TextBlockNameTemplateKey {
			get {
				if (textBlockNameTemplateKey == null)
					textBlockNameTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.TextBlockNameTemplateKey);
				return textBlockNameTemplateKey;
			}
		}

		/// <summary>Gets the key to the brush value template.</summary>
		public static ResourceKey BrushValueTemplateKey {
			get {
				if (brushValueTemplateKey == null)
					brushValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.BrushValueTemplateKey);
				return brushValueTemplateKey;
			}
		}

		/// <summary>Gets the key to the check box value template.</summary>
		public static ResourceKey CheckBoxValueTemplateKey {
			get {
				if (checkBoxValueTemplateKey == null)
					checkBoxValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.CheckBoxValueTemplateKey);
				return checkBoxValueTemplateKey;
			}
		}

		/// <summary>Gets the key to the combo box string value template.</summary>
		public static ResourceKey ComboBoxStringValueTemplateKey {
			get {
				if (comboBoxStringValueTemplateKey == null)
					comboBoxStringValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.ComboBoxStringValueTemplateKey);
				return comboBoxStringValueTemplateKey;
			}
		}

		/// <summary>Gets the key to the combo box value template.</summary>
		public static ResourceKey ComboBoxValueTemplateKey {
			get {
				if (comboBoxValueTemplateKey == null)
					comboBoxValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.ComboBoxValueTemplateKey);
				return comboBoxValueTemplateKey;
			}
		}

		/// <summary>Gets the key to the dialog text box value template.</summary>
		public static ResourceKey DialogTextBoxValueTemplateKey {
			get {
				if (dialogTextBoxValueTemplateKey == null)
					dialogTextBoxValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.DialogTextBoxValueTemplateKey);
				return dialogTextBoxValueTemplateKey;
			}
		}

		/// <summary>Gets the key to the dynamic string value template.</summary>
		public static ResourceKey DynamicStringValueTemplateKey {
			get {
				if (dynamicStringValueTemplateKey == null)
					dynamicStringValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.DynamicStringValueTemplateKey);
				return dynamicStringValueTemplateKey;
			}
		}

		/// <summary>The key to the dynamic value template.</summary>
		public static ResourceKey DynamicValueTemplateKey {
			get {
				if (dynamicValueTemplateKey == null)
					dynamicValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.DynamicValueTemplateKey);
				return dynamicValueTemplateKey;
			}
		}

		/// <summary>Gets the key to the radio buttons list string value template.</summary>
		public static ResourceKey RadioButtonListStringValueTemplateKey {
			get {
				if (radioButtonListStringValueTemplateKey == null)
					radioButtonListStringValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.RadioButtonListStringValueTemplateKey);
				return radioButtonListStringValueTemplateKey;
			}
		}

		/// <summary>Gets the key to the radio buttons list value template.</summary>
		public static ResourceKey RadioButtonListValueTemplateKey {
			get {
				if (radioButtonListValueTemplateKey == null)
					radioButtonListValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.RadioButtonListValueTemplateKey);
				return radioButtonListValueTemplateKey;
			}
		}

		/// <summary>Gets the key to the text box value template.</summary>
		public static ResourceKey TextBoxValueTemplateKey {
			get {
				if (textBoxValueTemplateKey == null)
					textBoxValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.TextBoxValueTemplateKey);
				return textBoxValueTemplateKey;
			}
		}

		/// <summary>Gets the key to the three state check box value template.</summary>
		public static ResourceKey ThreeStateCheckBoxValueTemplateKey {
			get {
				if (threeStateCheckBoxValueTemplateKey == null)
					threeStateCheckBoxValueTemplateKey = new ComponentResourceKey(typeof(PropertyGrid), ResourceKeyID.ThreeStateCheckBoxValueTemplateKey);
				return threeStateCheckBoxValueTemplateKey;
			}
		}

		/// <summary>Gets or sets the default property name template key.</summary>
		public static ResourceKey DefaultNameTemplateKey {
			get { return BuiltinEditors.defaultNameTemplateKey; }
			set { BuiltinEditors.defaultNameTemplateKey = value; }
		}

		/// <summary>Gets or sets the default property value template key.</summary>
		public static ResourceKey DefaultValueTemplateKey {
			get { return BuiltinEditors.defaultValueTemplateKey; }
			set { BuiltinEditors.defaultValueTemplateKey = value; }
		}

		/// <summary>Gets the property editors.</summary>
		/// <value>A PropertyEditorCollection object.</value>
		public static PropertyEditorCollection PropertyEditors {
			get { return BuiltinEditors.propertyEditors; }
			private set { BuiltinEditors.propertyEditors = value; }
		}

		// Static Initializer
		static BuiltinEditors() {
			DefaultNameTemplateKey = TextBlockNameTemplateKey;
			DefaultValueTemplateKey = DynamicValueTemplateKey;

			// Common property editors
			PropertyEditors = new PropertyEditorCollection();
			PropertyEditors.Add(new PropertyEditor(typeof(Boolean), CheckBoxValueTemplateKey));
			PropertyEditors.Add(new PropertyEditor(typeof(Nullable<Boolean>), ThreeStateCheckBoxValueTemplateKey));
			PropertyEditors.Add(new PropertyEditor(typeof(Brush), BrushValueTemplateKey));
		}
	}

}
