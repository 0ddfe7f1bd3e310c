/*
 * Puts the value of a property path on the document's current mail-merge data item into the text,
 * with optional text added before and after any result that is not empty. Parsed field code comes
 * in through CopyPropertiesFromCodeExpression and fills three FieldProperty holders.
 * BuildCodeOverride writes the same holders back out using the same switch strings, so the two
 * methods must stay in step. On evaluation, GetResultFragment looks up the value, ConvertToString
 * formats it and lets the document's converting event replace the text, and the before and after
 * texts are added only around a non-empty result.
 */
using System;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Data;

namespace Telerik.Windows.Documents.Model
{
    public class MergeField : CodeBasedField
    {
        /// <summary>
        /// Returned by FieldTypeName as this field's keyword.
        /// </summary>
        public static readonly string FieldType = "MERGEFIELD";

        /// <summary>
        /// These definitions are shared by every instance, and each instance wraps them in its own
        /// FieldProperty in the constructor.
        /// </summary>
        public static readonly FieldPropertyDefinition PropertyPathProperty = new FieldPropertyDefinition("PropertyPath");
        public static readonly FieldPropertyDefinition TextBeforeIfNotEmptyProperty = new FieldPropertyDefinition("TextBeforeIfNotEmpty");
        public static readonly FieldPropertyDefinition TextAfterIfNotEmptyProperty = new FieldPropertyDefinition("TextAfterIfNotEmpty");

        /// <summary>
        /// The same switch strings are used for parsing and for rebuilding the code, so changing
        /// one changes both directions.
        /// </summary>
        private static readonly string TextBeforeIfNotEmptySwitch = "\\b";
        private static readonly string TextAfterIfNotEmptySwitch = "\\f";

        private readonly FieldProperty textBeforeIfNotEmpty;
        private readonly FieldProperty textAfterIfNotEmpty;
        private readonly FieldProperty propertyPath;

        internal override HeaderFooterFieldUpdateBehavior HeaderFooterUpdateBehavior
        {
            get
            {
                return HeaderFooterFieldUpdateBehavior.Explicit;
            }
        }

        /// <summary>
        /// Returns true so that the GetDisplayNameFragment override below, which shows the property
        /// path, is offered.
        /// </summary>
        public override bool HasDisplayNameFragment
        {
            get
            {
                return true;
            }
        }

        public override string FieldTypeName
        {
            get
            {
                return MergeField.FieldType;
            }
        }

        [XamlSerializable]
        public string PropertyPath
        {
            get
            {
                return this.propertyPath.GetValue();
            }
            set
            {
                // The unchanged-value shortcut applies only while the property holds plain text.
                // When it holds a nested field, SetValue always runs, so the nested field is
                // replaced even if its text equals the new value. InvalidateCode then marks the
                // field code for rebuilding. The two text properties below follow the same rule.
                if (!this.propertyPath.IsNestedField && this.propertyPath.GetValue() == value)
                {
                    return;
                }

                this.propertyPath.SetValue(value);
                this.InvalidateCode();
            }
        }

        [XamlSerializable]
        public string TextBeforeIfNotEmpty
        {
            get
            {
                return this.textBeforeIfNotEmpty.GetValue();
            }
            set
            {
                if (!this.textBeforeIfNotEmpty.IsNestedField && this.textBeforeIfNotEmpty.GetValue() == value)
                {
                    return;
                }

                this.textBeforeIfNotEmpty.SetValue(value);
                this.InvalidateCode();
            }
        }

        [XamlSerializable]
        public string TextAfterIfNotEmpty
        {
            get
            {
                return this.textAfterIfNotEmpty.GetValue();
            }
            set
            {
                if (!this.textAfterIfNotEmpty.IsNestedField && this.textAfterIfNotEmpty.GetValue() == value)
                {
                    return;
                }

                this.textAfterIfNotEmpty.SetValue(value);
                this.InvalidateCode();
            }
        }

        public MergeField()
        {
            // The holders are bound to this field here because the fields are readonly and are
            // read by every later member.
            this.propertyPath = new FieldProperty(this, MergeField.PropertyPathProperty);
            this.textBeforeIfNotEmpty = new FieldProperty(this, MergeField.TextBeforeIfNotEmptyProperty);
            this.textAfterIfNotEmpty = new FieldProperty(this, MergeField.TextAfterIfNotEmptyProperty);
        }

        protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
        {
            // A present argument node is stored as a node, so it may keep nested content. With no
            // argument, the path is cleared through the setter, which also invalidates the code.
            if (fieldCodeExpression.FieldArgumentNode != null)
            {
                this.propertyPath.SetValue(fieldCodeExpression.FieldArgumentNode);
            }
            else
            {
                this.PropertyPath = null;
            }

            // When a switch is absent, the matching property is left as it was, not cleared.
            FieldSwitchNode textBeforeIfNotEmptyNode = fieldCodeExpression.GetFieldSwitch(MergeField.TextBeforeIfNotEmptySwitch);
            if (textBeforeIfNotEmptyNode != null)
            {
                this.textBeforeIfNotEmpty.SetValue(textBeforeIfNotEmptyNode.FieldArgumentNode);
            }

            FieldSwitchNode textAfterIfNotEmptyNode = fieldCodeExpression.GetFieldSwitch(MergeField.TextAfterIfNotEmptySwitch);
            if (textAfterIfNotEmptyNode != null)
            {
                this.textAfterIfNotEmpty.SetValue(textAfterIfNotEmptyNode.FieldArgumentNode);
            }
        }

        protected override void BuildCodeOverride()
        {
            // This mirrors CopyPropertiesFromCodeExpression: the path is the argument, and each
            // text property goes with its own switch.
            this.CodeBuilder.SetFieldArgument(this.propertyPath);
            this.CodeBuilder.AddSwitch(MergeField.TextBeforeIfNotEmptySwitch, this.textBeforeIfNotEmpty);
            this.CodeBuilder.AddSwitch(MergeField.TextAfterIfNotEmptySwitch, this.textAfterIfNotEmpty);
        }

        public override void CopyPropertiesFrom(Field fromField)
        {
            base.CopyPropertiesFrom(fromField);

            // The cast throws if fromField is a different field type.
            MergeField copyFromField = (MergeField)fromField;
            this.propertyPath.CopyPropertiesFrom(copyFromField.propertyPath);
            this.textBeforeIfNotEmpty.CopyPropertiesFrom(copyFromField.textBeforeIfNotEmpty);
            this.textAfterIfNotEmpty.CopyPropertiesFrom(copyFromField.textAfterIfNotEmpty);
        }

        /// <summary>
        /// Formats by value type: null becomes empty, a string is kept, and a DateTime uses
        /// DateTimeFormatting. Anything else goes through Convert.ToDecimal and NumericFormatting.
        /// For example, the int 42 becomes decimal 42, and the bool true becomes 1. A value that
        /// Convert.ToDecimal rejects, such as a Guid, falls into the catch and yields an empty
        /// string.
        /// </summary>
        protected virtual string ConvertToString(object value)
        {
            string result;
            if (value == null)
            {
                result = string.Empty;
            }
            else if (value is string)
            {
                result = (string)value;
            }
            else if (value is DateTime)
            {
                result = ((DateTime)value).ToString(this.DateTimeFormatting);
            }
            else
            {
                try
                {
                    result = Convert.ToDecimal(value).ToString(this.NumericFormatting);
                }
                catch
                {
                    result = string.Empty;
                }
            }

            // Once the field is in a document, handlers of the document's converting event get the
            // raw value and the computed text. The string left in ConvertedValue is what gets
            // returned.
            if (this.Document != null)
            {
                MergeFieldToStringConvertingEventArgs e = new MergeFieldToStringConvertingEventArgs(this, value, result);
                this.Document.OnMergeFieldToStringConverting(e);
                result = e.ConvertedValue;
            }

            return result;
        }

        protected override DocumentFragment GetResultFragment()
        {
            string replacedWith = null;

            // replacedWith stays null when there is no document, when the path is empty, or when
            // the data source has no current item.
            if (this.Document != null && !string.IsNullOrEmpty(this.PropertyPath))
            {
                var dataSource = this.Document.MailMergeDataSource;

                object dataItem = dataSource.CurrentItem;
                if (dataItem != null)
                {
                    object propertyValue = ObjectDataBinder.GetValue(dataItem, this.PropertyPath);
                    replacedWith = this.ConvertToString(propertyValue);
                }
            }

            // The extra texts are added only around a non-empty result. For example, with path
            // City, value "Paris" and TextBeforeIfNotEmpty "in ", the result is "in Paris". A null
            // value converts to "" and gets neither text.
            if (!string.IsNullOrEmpty(replacedWith))
            {
                replacedWith = this.TextBeforeIfNotEmpty + replacedWith + this.TextAfterIfNotEmpty;
            }

            DocumentFragment fragment = this.CreateFragmentFromText(replacedWith);

            return fragment;
        }

        protected override DocumentFragment GetDisplayNameFragment()
        {
            // Shows the property path, not the merged value, through the shared display-name
            // format.
            return this.CreateFragmentFromText(string.Format(Field.DisplayNameFragmentFormat, this.PropertyPath));
        }

        public override Field CreateInstance()
        {
            return new MergeField();
        }
    }
}
