/*
 * Wraps one FindClause as a suggestion offered to an IFindElementModel and exposes the clause's
 * name and value for binding, along with two UI flags. Setting SearchClause raises notifications
 * for the clause and both derived values. AddSuggestion hands this object back to the parent model
 * to be added.
 */
using ArtOfTest.Common;
using System.Windows.Controls;
using System.Windows;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The debugger shows the wrapped clause's name, since AttributeValue returns clause.Name.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{AttributeValue}")]
    public class SuggestedExpressionModel : PropertyChangeNotification
    {
        private FindClause clause;
        private IFindElementModel parentModel;
        private bool isHideState;
        private bool isDisabled;

        public bool IsDisabled
        {
            get
            {
                return isDisabled;
            }
            set
            {
                isDisabled = value;
                this.OnPropertyChanged("IsDisabled");
            }
        }

        public bool IsHideState
        {
            get
            {
                return isHideState;
            }
            set
            {
                isHideState = value;
                this.OnPropertyChanged("IsHideState");
            }
        }

        public IFindElementModel ParentModel
        {
            get
            {
                return parentModel;
            }
        }

        /// <summary>
        /// This and Value both read the clause directly, so they throw NullReferenceException until
        /// SearchClause has been assigned.
        /// </summary>
        public string AttributeValue
        {
            get
            {
                return clause.Name;
            }
        }

        public string Value
        {
            get
            {
                return clause.Value;
            }
        }

        public FindClause SearchClause
        {
            get
            {
                return clause;
            }
            set
            {
                clause = value;

                // AttributeValue and Value are derived from the clause, so all three notifications
                // are raised to keep bound views in step.
                this.OnPropertyChanged("SearchClause");
                this.OnPropertyChanged("AttributeValue");
                this.OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// The parent is fixed at construction; ParentModel has no setter.
        /// </summary>
        public SuggestedExpressionModel(IFindElementModel parentModel)
        {
            this.parentModel = parentModel;
        }

        public void AddSuggestion()
        {
            // Delegates to the parent model, passing this suggestion object itself rather than
            // just the clause.
            ParentModel.AddSuggestion(this);
        }
    }
}
