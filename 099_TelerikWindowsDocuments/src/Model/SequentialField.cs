/*
 * Numbers the items of a named sequence. The result is how many SEQ fields with the same
 * SequenceID come up to and including this one, counted over the document's SEQ fields in
 * enumeration order. The optional \s argument is a heading level from 1 to 9. FieldsHelperMethods
 * gives a start position for that level, and counting restarts at the first SEQ field past that
 * position. The level is stored as text and parsed on every read.
 */
using System.Linq;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Fields.CodeExpressions;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.Model
{
    public class SequentialField : CodeBasedField
    {
        public static readonly string FieldType = "SEQ";

        private static readonly string InvalidSequenceIDError = "No sequence specified!";

        /// <summary>
        /// This switch carries the heading level as its argument.
        /// </summary>
        private static readonly string ShouldRestartCountingSwitch = "\\s";

        public static readonly FieldPropertyDefinition SequenceIDProperty = new FieldPropertyDefinition("SequenceID");
        public static readonly FieldPropertyDefinition RestartCountingOnHeadingLevelProperty = new FieldPropertyDefinition("RestartCountingOnHeadingLevel");

        /// <summary>
        /// Both are FieldProperty holders, so either may contain nested field content.
        /// </summary>
        private readonly FieldProperty sequenceID;
        private readonly FieldProperty restartCountingOnHeadingLevel;

        public override string FieldTypeName
        {
            get
            {
                return SequentialField.FieldType;
            }
        }

        [XamlSerializable]
        public string SequenceID
        {
            get
            {
                return this.sequenceID.GetValue();
            }
            set
            {
                if (!this.sequenceID.IsNestedField && this.sequenceID.GetValue() == value)
                {
                    return;
                }

                this.sequenceID.SetValue(value);
                this.InvalidateCode();
            }
        }

        [XamlSerializable]
        public int? RestartCountingOnHeadingLevel
        {
            get
            {
                // Reading parses the stored text. Anything that is not an integer from 1 to 9
                // reads as null: "3" gives 3, but "12" or "" gives null.
                return this.GetValidRestartLevelValue(this.restartCountingOnHeadingLevel.GetValue());
            }
            set
            {
                // The comparison uses the parsed value. So setting null while the stored text does
                // not parse returns early, and the text stays as it was.
                if (!this.restartCountingOnHeadingLevel.IsNestedField &&
                    this.RestartCountingOnHeadingLevel == value)
                {
                    return;
                }

                if (value == null)
                {
                    // Null is stored as an empty string, which reads back as null.
                    this.restartCountingOnHeadingLevel.SetValue(string.Empty);
                }
                else
                {
                    // The Guard range check rejects values outside 1 to 9 before anything is
                    // stored.
                    Guard.ThrowExceptionIfNotInRange(1, 9, value.Value, "RestartCountingOnHeadingLevel");
                    this.restartCountingOnHeadingLevel.SetValue(value.ToString());
                }

                this.InvalidateCode();
            }
        }

        public SequentialField()
        {
            this.sequenceID = new FieldProperty(this, SequentialField.SequenceIDProperty);
            this.restartCountingOnHeadingLevel = new FieldProperty(this, SequentialField.RestartCountingOnHeadingLevelProperty);
        }

        protected override void CopyPropertiesFromCodeExpression(FieldCodeExpression fieldCodeExpression)
        {
            this.sequenceID.SetValue(fieldCodeExpression.FieldArgumentNode);
            // The switch argument is stored as given. Validation happens only when the level is
            // read.
            this.restartCountingOnHeadingLevel.SetValue(fieldCodeExpression.GetSwitchArgument(SequentialField.ShouldRestartCountingSwitch));
        }

        private int? GetValidRestartLevelValue(string levelText)
        {
            int level;
            if (int.TryParse(levelText, out level) && (level >= 1 && level <= 9))
            {
                return level;
            }
            else
            {
                return null;
            }
        }

        protected override void BuildCodeOverride()
        {
            this.CodeBuilder.SetFieldArgument(this.sequenceID);
            this.CodeBuilder.AddSwitch(SequentialField.ShouldRestartCountingSwitch, this.restartCountingOnHeadingLevel);
        }

        public override void CopyPropertiesFrom(Field fromField)
        {
            base.CopyPropertiesFrom(fromField);

            SequentialField copyFromField = (SequentialField)fromField;
            this.sequenceID.CopyPropertiesFrom(copyFromField.sequenceID);
            this.restartCountingOnHeadingLevel.CopyPropertiesFrom(copyFromField.restartCountingOnHeadingLevel);
        }

        protected override DocumentFragment GetResultFragment()
        {
            // A sequence without an ID shows an error text instead of a number.
            if (string.IsNullOrEmpty(this.SequenceID))
            {
                return this.CreateFragmentFromText(InvalidSequenceIDError);
            }

            // The field start's parent is cast to Paragraph. This position is the restart point
            // used by the loop below.
            DocumentPosition previousHeadingStart = FieldsHelperMethods.GetStartPositionOfPreviousHeading(this.RestartCountingOnHeadingLevel, this.Document, (Paragraph)this.FieldStart.Parent, true);

            int counter = 0;
            if (this.Document != null)
            {
                // Every SEQ field is visited, whatever its ID, because any of them can reach the
                // restart point.
                var fieldStarts = this.Document.EnumerateChildrenOfType<FieldRangeStart>().
                    Where(f => f.Field is SequentialField);

                foreach (FieldRangeStart item in fieldStarts)
                {
                    if (previousHeadingStart != null)
                    {
                        DocumentPosition itemPosition = new DocumentPosition(this.Document);
                        itemPosition.MoveToStartOfDocumentElement(item);

                        // The first field past the restart point resets the counter. Clearing
                        // previousHeadingStart makes the reset happen once and skips building
                        // positions for the remaining fields.
                        if (itemPosition > previousHeadingStart)
                        {
                            counter = 0;
                            previousHeadingStart = null;
                        }
                    }

                    SequentialField field = (SequentialField)item.Field;
                    // Example: the fields are A, B, A with no restart, and this field is the
                    // second A. The counter ends at 2.
                    if (field.SequenceID == this.SequenceID)
                    {
                        counter++;
                    }

                    // The loop stops at this field, so fields after it are not counted. Without a
                    // document the result is 0.
                    if (field == this)
                    {
                        break;
                    }
                }
            }

            string resultString = this.GetNumberResultWithFormatting(counter);
            return this.CreateFragmentFromText(resultString);
        }

        public override Field CreateInstance()
        {
            return new SequentialField();
        }
    }
}
