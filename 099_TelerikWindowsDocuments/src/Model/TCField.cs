using System;
using System.Linq;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a TC field, that can be inserted in the document. Refer to
    /// http://officeopenxml.com/WPfldTC.php for further information.
    /// </summary>
    public class TCField : CodeBasedField
    {
        /// <summary>
        /// Represents the FieldType string
        /// </summary>
        public static readonly string FieldType = "TC";

        /// <summary>
        /// TC field switches: \f sets the type identifier matched by a TOC's \f, and \l sets the
        /// entry level.
        /// </summary>
        private const string TypeIdentifierSwitch = @"\f";
        private const string TCLevelsSwitch = @"\l";

        #region Fields Definition

        /// <summary>
        /// Represents the <see cref="FieldPropertyDefinition"/> identifying the <see cref="TCField.EntryText"/> property.
        /// </summary>
        public static readonly FieldPropertyDefinition EntryTextProperty =
            new FieldPropertyDefinition("EntryText");

        /// <summary>
        /// Represents the <see cref="FieldPropertyDefinition"/> identifying the <see cref="TCField.TypeIdentifier"/> property.
        /// </summary>
        public static readonly FieldPropertyDefinition TypeIdentifierProperty =
            new FieldPropertyDefinition("TypeIdentifier");

        /// <summary>
        /// Represents the <see cref="FieldPropertyDefinition"/> identifying the <see cref="TCField.TCLevel"/> property.
        /// </summary>
        public static readonly FieldPropertyDefinition TCLevelProperty =
            new FieldPropertyDefinition("TCLevel");

        #endregion

        /// <summary>
        /// Gets the full name of the field type.
        /// </summary>
        public override string FieldTypeName
        {
            get
            {
                return TCField.FieldType;
            }
        }

        private readonly FieldProperty entryText;
        private readonly FieldProperty typeIdentifier;
        /// <summary>
        /// Without \l, TOC code treats the entry as level 1.
        /// </summary>
        private bool useTcLevel = false;
        private readonly FieldProperty tcLevel;

        /// <summary>
        /// <see cref="FieldArgument"/> first argument
        /// </summary>
        [XamlSerializable]
        public string EntryText
        {

            get
            {
                return this.entryText.GetValue();
            }
            set
            {
                if (!this.entryText.IsNestedField && this.entryText.GetValue() == value)
                {
                    return;
                }

                this.entryText.SetValue(value);
                this.InvalidateCode();
            }
        }

        /// <summary>
        /// <see cref="FieldArgument"/> argument to "\f"
        /// </summary>
        [XamlSerializable]
        public string TypeIdentifier
        {

            get
            {
                return this.typeIdentifier.GetValue();
            }
            set
            {
                if (!this.typeIdentifier.IsNestedField && this.typeIdentifier.GetValue() == value)
                {
                    return;
                }

                this.typeIdentifier.SetValue(value);
                this.InvalidateCode();
            }
        }

        /// <summary>
        /// "\l" or not.
        /// </summary>
        [XamlSerializable]
        public bool UseTCLevel
        {

            get
            {
                return this.useTcLevel;
            }
            set
            {
                if (this.useTcLevel != value)
                {
                    this.useTcLevel = value;
                    this.InvalidateCode();
                }
            }
        }

        /// <summary>
        /// <see cref="FieldArgument"/> argument to "\l"
        /// </summary>
        [XamlSerializable]
        public string TCLevel
        {

            get
            {
                return this.tcLevel.GetValue();
            }
            set
            {
                if (!this.tcLevel.IsNestedField && this.tcLevel.GetValue() == value)
                {
                    return;
                }

                this.tcLevel.SetValue(value);
                this.InvalidateCode();
            }
        }

        /// <summary>
        /// Creates new instance of the TC Field.
        /// </summary>
        public TCField()
        {
            this.entryText = new FieldProperty(this, EntryTextProperty);
            this.typeIdentifier = new FieldProperty(this, TypeIdentifierProperty);
            this.tcLevel = new FieldProperty(this, TCLevelProperty);
        }

        /// <summary>
        /// Copies the properties from code.
        /// </summary>
        /// <param name="fieldCodeExpression">The field code expression.</param>
        protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
        {
            // The first field argument is the text shown for this entry in the table of contents.
            this.entryText.SetValue(fieldCodeExpression.FieldArgumentNode);
            this.typeIdentifier.SetValue(fieldCodeExpression.GetSwitchArgument(TCField.TypeIdentifierSwitch));
            
            // Like the TOC field, the argument is read even when the switch is absent, so a stale
            // level does not remain.
            this.UseTCLevel = fieldCodeExpression.ContainsSwitch(TCField.TCLevelsSwitch);
            this.tcLevel.SetValue(fieldCodeExpression.GetSwitchArgument(TCField.TCLevelsSwitch));
        }

        /// <summary>
        /// Virtual method to be overriden in derived classes which contribute to the building of the code.
        /// </summary>
        protected override void BuildCodeOverride()
        {
            this.CodeBuilder.SetFieldArgument(this.entryText);

            // \f is always written, even when the identifier is empty, unlike the optional \l
            // below.
            this.CodeBuilder.AddSwitch(TCField.TypeIdentifierSwitch, this.typeIdentifier);

            if (this.UseTCLevel)
            {
                if (!string.IsNullOrEmpty(this.TCLevel))
                {
                    this.CodeBuilder.AddSwitch(TCField.TCLevelsSwitch, this.tcLevel);
                }
                else
                {
                    this.CodeBuilder.AddSwitch(TCField.TCLevelsSwitch);
                }                
            }
        }

        /// <summary>
        /// Copies the field properties from the specified field.
        /// </summary>
        /// <param name="fromField">The field to copy the properties from.</param>
        /// <exception cref="ArgumentNullException">When <paramref name="fromField"/> is null.</exception>
        /// <exception cref="InvalidOperationException">Thrown when <paramref name="fromField"/> is not of the type of the current field.</exception>
        public override void CopyPropertiesFrom(Field fromField)
        {
            base.CopyPropertiesFrom(fromField);

            TCField tocField = (TCField)fromField;

            this.entryText.CopyPropertiesFrom(tocField.entryText);
            this.typeIdentifier.CopyPropertiesFrom(tocField.typeIdentifier);

            this.UseTCLevel = tocField.UseTCLevel;
            this.tcLevel.CopyPropertiesFrom(tocField.tcLevel);
        }

        /// <summary>
        /// Gets the result <see cref="DocumentFragment"/> of the annotation.
        /// </summary>
        /// <returns>Returns the result <see cref="DocumentFragment"/> of the annotation</returns>
        protected override DocumentFragment GetResultFragment()
        {
            // A TC field shows no text of its own. It only marks an entry for a TOC to collect.
            return this.CreateFragmentFromText(string.Empty);
        }

        /// <summary>
        /// Creates a new instance of the field.
        /// </summary>
        /// <returns>Returns a new instance of the field</returns>
        public override Field CreateInstance()
        {
            return new TCField();
        }

    }
}
