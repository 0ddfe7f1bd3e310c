/*
 * Builds a quick task's sentence from a start phrase, "is" or "is not", and a property phrase,
 * chosen by parsing the task's Value as a bool.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    public abstract class RadControlIsOrIsNotQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string Description
        {
            get
            {
                // For example, "BusyIndicator", a true Value and "busy" give "BusyIndicator is
                // busy."
                return string.Format("{0} {1} {2}.", this.DescriptionStart, this.IsOrIsNot, this.PropertyDescription);
            }
        }

        protected virtual string DescriptionStart
        {
            get { return "control"; }
        }

        protected string IsOrIsNot
        {
            get
            {
                return (this.IsPositiveValue) ? "is" : "is not";
            }
        }

        protected bool IsPositiveValue
        {
            get
            {
                // Parses the text form of Value, so "True" or "False" work; other text throws
                // FormatException, and a null Value throws NullReferenceException.
                return bool.Parse(this.Value.ToString());
            }
        }

        #endregion
    }
}
