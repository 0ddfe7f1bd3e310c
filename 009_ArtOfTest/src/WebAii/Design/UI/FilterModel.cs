/*
 * View model for one find-clause row: a name, a compare type and a value that together build a
 * FindClause for Html or Silverlight targets. User edits are held in newName and newValue on top
 * of the loaded Clause, so the getters show the clause's own text until something is changed.
 * NewClause formats the current name, compare token and value into a fresh clause. The filter
 * mirrors the parent model's shared suggestion list into its own collection and tells the parent
 * about name changes before and after they happen. A loaded clause whose value begins with "$("
 * marks this filter bound and turns off binding on the parent.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;

using ArtOfTest.WebAii.Design.UI.FindExpressionBuilder.ViewModels;

namespace ArtOfTest.WebAii.Design.UI
{
    public class FilterModel : PropertyChangeNotification
    {
        private FindClause clause;
        private string newName;
        private string newValue;
        private TechnologyType techType;
        private FindCompareType selectedCompare;
        private FilterGroupModel parentGroup;
        private bool isWrong;
        private bool autoComplete;
        private SuggestedExpressionModel selectedSuggestion;
        private ObservableCollection<SuggestedExpressionModel> localSuggestions;
        /// <summary>
        /// While true, Name's setter ignores new values; it is set only around the mirroring in
        /// Suggestions_CollectionChanged.
        /// </summary>
        private bool lockName = false;



        private bool isDataDrivenPanelOpen;

        private bool isDataBound;



        private DataBindingHierarchicalPanelModel dataBindingPanelModel;

        
        public bool IsDataBound
        {
            get
            {
                // Reads true when this filter is bound or when the parent still allows binding, so
                // the stored flag is not the only input.
                return isDataBound || ParentGroup.ParentModel.CanBeDataBound;
            }
            set
            {
                isDataBound = value;
                OnPropertyChanged("IsDataBound");
                OnPropertyChanged("CanChangeValue");
            }
        }

        /// <summary>
        /// Set by the Value setter and cleared by ResetValue; it keeps an empty user-entered value
        /// from being replaced by the clause's value.
        /// </summary>
        private bool hasUserChangedValue=false;

        public bool CanChangeValue
        {
            get
            {
                return isDataBound ;
            }
        }




        public bool IsDataDrivenPanelOpen
        {
            get { return isDataDrivenPanelOpen; }
            set
            {
                isDataDrivenPanelOpen = value;
                OnPropertyChanged("IsDataDrivenPanelOpen");
            }
        }

        public DataBindingHierarchicalPanelModel DataPanelModel
        {
            get
            {
                // Created on first read and reused afterwards; the parent's element descriptors
                // are loaded only at that point.
                if (dataBindingPanelModel == null)
                {
                    dataBindingPanelModel = new DataBindingHierarchicalPanelModel();
                    dataBindingPanelModel.LoadDescriptors(ParentGroup.ParentModel.ElementDescriptors);
                }
                return dataBindingPanelModel;
            }
        }

        public TechnologyType TechType
        {
            get { return techType; }
            set
            {
                techType = value;
            }
        }

        public FindClause Clause
        {
            get
            {
                // A clause is created lazily only for Html and Silverlight; for other technology
                // types it stays null unless it is set.
                if (clause == null)
                {
                    if (TechType == TechnologyType.Html)
                    {
                        clause = new HtmlFindClause();
                    }
                    else if (TechType == TechnologyType.Silverlight)
                    {
                        clause = new XamlFindClause();
                    }
                }
                return clause;
            }
            set
            {
                // The value must be non-null with a non-null Value. Setting it adopts the clause's
                // compare type and refreshes Name and Value, which fall back to the clause when no
                // edit is held.
                clause = value;
                SelectedCompare = clause.CompareType;
                OnPropertyChanged("Clause");
                OnPropertyChanged("Name");
                OnPropertyChanged("Value");
                // A value such as "$(Col)" marks this filter bound and blocks binding on the
                // parent; this setter only sets those flags and never clears them.
                if (clause.Value.StartsWith("$("))
                {
                    isDataBound = true;
                    ParentGroup.ParentModel.CanBeDataBound = false;
                }
       
            }
        }

        public string Name
        {
            get
            {
                // A null or empty edited name falls back to the clause's name.
                return string.IsNullOrEmpty(newName) ? Clause.Name : newName;
            }
            set
            {
                // Ignored while lockName is set. Otherwise the parent first hears the old name
                // through OnPropertyChanging, then the new one through OnPropertyChanged.
                if (!lockName)
                {
                    OnPropertyChanging("Name");
                    this.newName = value;
                    OnPropertyChanged("Name");

                }
            }
        }

        public string Value
        {
            get
            {
                // Before any edit, an empty newValue shows Clause.Value. If the user types text
                // and then clears it, hasUserChangedValue keeps the empty string shown until
                // ResetValue is called.
                return (string.IsNullOrEmpty(newValue) && hasUserChangedValue == false) ? Clause.Value : newValue;
            }
            set
            {
                // Equal values are skipped. On a fresh filter, setting "" still differs from the
                // null field and so counts as a user change.
                if (newValue != value)
                {
                    hasUserChangedValue = true;
                     newValue = value;
                    OnPropertyChanged("Value");
                }
               
            }
        }

        public FilterGroupModel ParentGroup
        {
            get { return parentGroup; }
        }


        public FilterModel(FilterGroupModel parentGroup)
        {
            this.parentGroup = parentGroup;
            this.localSuggestions = new ObservableCollection<SuggestedExpressionModel>();
            // Later additions, removals and resets of the parent's shared list are mirrored; items
            // already in it are not copied here.
            this.parentGroup.ParentModel.Suggestions.CollectionChanged += Suggestions_CollectionChanged;
        }

        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
            if (propertyName == "Name")
            {
                parentGroup.ParentModel.OnFilterNameChanging(this.Name);
            }
        }

        /// <summary>
        /// Overriding the notifier means the parent hears about Name changes raised from the Clause
        /// setter too, not just from Name's own setter.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == "Name")
            {
                parentGroup.ParentModel.OnFilterNameChanged(Name);
            }
        }
        public string[] Compares
        {
            get
            {
                return Enum.GetNames(typeof(FindCompareType));
            }
        }

        public FindCompareType SelectedCompare
        {
            get { return selectedCompare; }
            set
            {
                selectedCompare = value;
                OnPropertyChanged("SelectedCompare");
            }
        }

        public FindClause NewClause
        {
            get
            {
                
                // A new clause is built on every read; nothing is cached.
                return GenerateNewFindClause();
            }
        }

        /// <summary>
        /// Get or set IsWrong
        /// </summary>
        public bool IsWrong
        {
            get { return isWrong; }
            set
            {
                isWrong = value;
                OnPropertyChanged("IsWrong");
            }
        }

        public bool AutoComplete
        {
            get
            {
                return autoComplete;
            }
            set
            {
                autoComplete = value;
                OnPropertyChanged("AutoComplete");
            }
        }

        public ObservableCollection<SuggestedExpressionModel> Suggestions
        {
            get { return localSuggestions; }
        }

        /// <summary>
        /// Get or set SelectedSuggestion
        /// </summary>
        public SuggestedExpressionModel SelectedSuggestion
        {
            get
            {
                return null;
            }
            set
            {
                // The previously picked suggestion is unhidden first. A new pick goes through the
                // Value setter, which marks a user change, and then hides that suggestion.
                if (selectedSuggestion != null)
                {
                    selectedSuggestion.IsHideState = false;
                }
                selectedSuggestion = value;
                if (value != null)
                {
                    Value = value.Value;
                    selectedSuggestion.IsHideState = true;
                }
            }
        }

        private void Suggestions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Name's setter is blocked for the whole mirror step; Move and Replace actions change
            // nothing here.
            lockName = true;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (SuggestedExpressionModel item in e.NewItems)
                {
                    localSuggestions.Add(item);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (SuggestedExpressionModel item in e.OldItems)
                {
                    if (localSuggestions.Contains(item))
                    {
                        localSuggestions.Remove(item);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A reset of the parent list clears every local suggestion, including those copied
                // in when the filter was created.
                localSuggestions.Clear();
            }
            lockName = false;
        }


        public void DeleteThisFilter()
        {
            parentGroup.DeleteChildFilter(this);
        }

        public void AddEmptyFilter()
        {
            parentGroup.AddEmptyChildFilter(this);
        }

        public void ReEvaluteDataDrivenCondition()
        {
          
            // Re-raised so bindings reread a value that also depends on the parent's
            // CanBeDataBound.
            OnPropertyChanged("IsDataBound");
        }


        public void ResetValue()
        {
            // Clears the user-change mark so Value falls back to the clause when newValue is
            // empty; a non-empty newValue still wins.
            this.hasUserChangedValue = false;
            this.OnPropertyChanged("Value");
        }

        protected virtual FindClause GenerateNewFindClause()
        {
            // When TechType is the enum's zero value, it is inferred from an existing clause's
            // type and kept on the filter.
            if (TechType == 0)
            {
                if (Clause != null)
                {
                    if (Clause is HtmlFindClause)
                    {
                        TechType = TechnologyType.Html;
                    }
                    else if (Clause is XamlFindClause)
                    {
                        TechType = TechnologyType.Silverlight;
                    }
                }
            }

            if (TechType == TechnologyType.Html)
            {
                // For example, Name "id", compare Exact and Value "btn" give "id=btn". Other
                // compare types put their special character after "=", and a compare with no
                // matching field gives "idbtn".
                return new HtmlFindClause(string.Format("{0}{1}{2}", Name, GetCharCompare(), Value));
            }
            else if (TechType == TechnologyType.Silverlight)
            {
                return new XamlFindClause(string.Format("{0}{1}{2}", Name, GetCharCompare(), Value));
            }


            // Any other technology type produces no clause.
            return null;
        }

        /// <summary>
        /// Finds, by reflection, the public field of FindSpecialChars whose name matches the
        /// compare type's name, reads it as static, and prefixes its value with "=".
        /// </summary>
        private string GetCharCompare()
        {
            if (SelectedCompare == FindCompareType.Exact)
            {
                return "=";
            }

            string compareName = SelectedCompare.ToString();

            foreach (System.Reflection.FieldInfo fi in typeof(FindSpecialChars).GetFields())
            {
                if (fi.Name == compareName)
                {
                    string charValue = fi.GetValue(null).ToString();
                    return string.Format("={0}", charValue);
                }
            }
            return string.Empty;
        }
    }
}
