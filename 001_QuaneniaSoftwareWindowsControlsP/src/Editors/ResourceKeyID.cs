namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {

	/// <summary>
	/// Holds the identifiers of the <see cref="System.Windows.ComponentResourceKey"/> objects that
	/// <see cref="BuiltinEditors"/> creates for the built-in editor templates.
	/// </summary>
	internal static class ResourceKeyID {
		public const string BrushValueTemplateKey = "BrushValueTemplateKey";
		public const string CheckBoxValueTemplateKey = "CheckBoxValueTemplateKey";
		public const string ComboBoxStringValueTemplateKey = "ComboBoxStringValueTemplateKey";
		public const string ComboBoxValueTemplateKey = "ComboBoxValueTemplateKey";
		public const string DialogTextBoxValueTemplateKey = "DialogTextBoxValueTemplateKey";
		public const string DynamicStringValueTemplateKey = "DynamicStringValueTemplateKey";
		public const string DynamicValueTemplateKey = "DynamicValueTemplateKey";
		public const string PropertyEditorsModifierKey = "PropertyEditorsModifierKey";
		public const string RadioButtonListStringValueTemplateKey = "RadioButtonListStringValueTemplateKey";
		public const string RadioButtonListValueTemplateKey = "RadioButtonListValueTemplateKey";
		public const string TextBlockNameTemplateKey = "TextBlockNameTemplateKey";
		public const string TextBoxValueTemplateKey = "TextBoxValueTemplateKey";
		public const string ThreeStateCheckBoxValueTemplateKey = "ThreeStateCheckBoxValueTemplateKey";
	}
}
