/*
 * View model for one group of find filters in the element-finder editor. It owns an observable
 * list of FilterModel children and subscribes to each child's property changes as it is added,
 * unsubscribing when the child is removed. A child change marks the parent model dirty and
 * splittable unless it is one of four ignored UI-state properties. Adding, deleting and
 * group-level actions are delegated to the parent IFindElementModel. Selection is announced
 * through SelectionChanged, so a containing SelectionTrackedList can unselect the other groups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using ArtOfTest.Common;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public class FilterGroupModel : ViewModelBase, ISelectStateChanged
    {
        private ObservableCollection<FilterModel> filterModels;

        private bool isSelected;

        private IFindElementModel parentModel;

        /// <summary>
        /// Raised only by Select. UnSelect clears the flag silently, so a list reacting to this
        /// event can unselect siblings without the event firing again.
        /// </summary>
        public event EventHandler<GenericEventArgs<bool>> SelectionChanged;

        private string groupName;

        private bool isThenGroup;

        /// <summary>
        /// Stores the value and pushes it to every current child. Children added later by
        /// AddEmptyChildFilter copy it. No change notification is raised for the group itself.
        /// </summary>
        public bool AutoComplete
        {
            get { return autoComplete; }
            set
            {
                autoComplete = value;
                SetAutoCompletMode(value);
            }
        }


        public bool IsThenGroup
        {
            get
            {
                return isThenGroup;
            }
            set
            {
                isThenGroup = value;
                OnPropertyChanged("IsThenGroup");
            }
        }

        public string GroupName
        {
            // With no explicit name, this falls back to the parent's current element name.
            // IsGroupNameColorDefault is set true for an explicit name and false for the fallback,
            // and its notification is raised on every read.
            get
            {
                if (!string.IsNullOrEmpty(groupName))
                {
                    IsGroupNameColorDefault = true;
                    OnPropertyChanged("IsGroupNameColorDefault");
                    return groupName;
                }
                else
                {
                    IsGroupNameColorDefault = false;
                    OnPropertyChanged("IsGroupNameColorDefault");
                    return ParentModel.CurrentElementName;
                }
            }
            set
            {
                groupName = value;
                OnPropertyChanged("GroupName");
            }
        }

        public bool IsGroupNameColorDefault { get; set; }

        /// <summary>
        /// Get or set IsSelected
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // True goes through Select, which also raises SelectionChanged; false goes through
                // UnSelect, which only clears the flag.
                if (value)
                {
                    Select();
                }
                else
                {
                    UnSelect();
                }
            }
        }

        public IFindElementModel ParentModel
        {
            get { return parentModel; }
        }

        public ObservableCollection<FilterModel> Filters
        {
            get { return filterModels; }
        }

        public FilterGroupModel(IFindElementModel parentModel)
        {
            this.filterModels = new ObservableCollection<FilterModel>();
            // Keeps subscriptions in step with the collection, so edits to each added child reach
            // FilterModelPropertyChanged and removed children are unhooked.
            filterModels.CollectionChanged += (s, e) =>
                                              {
                                                 
                                                  if (e.NewItems != null)
                                                  {
                                                      foreach (FilterModel item in e.NewItems)
                                                      {
                                                          item.PropertyChanged += FilterModelPropertyChanged;
                                                      }
                                                  }

                                                  if (e.OldItems != null)
                                                  {
                                                      foreach (FilterModel item in e.OldItems)
                                                      {
                                                          item.PropertyChanged -= FilterModelPropertyChanged;
                                                      }
                                                  }
                                              };


            this.parentModel = parentModel;
        }

        void FilterModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // These four properties are ignored. Any other change, such as Name, Value or
            // SelectedCompare, marks the parent dirty and allows an element split.
            if (e.PropertyName.Equals("IsWrong") || e.PropertyName.Equals("AutoComplete") ||e.PropertyName.Equals("IsDataDrivenPanelOpen") ||  e.PropertyName.Equals("IsDataBound"))
            {
                return;
            }
            parentModel.IsDirty = true;
            parentModel.SupportElementSplit = true;
        }

        public void Select()
        {
            isSelected = true;
            OnPropertyChanged((Expression<Func<bool>>)(() => IsSelected));
            // The event is raised after the flag is set, so handlers reading IsSelected see true.
            OnSelectionChanged();
        }

        protected virtual void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new GenericEventArgs<bool>(IsSelected));
            }
        }

        public void UnSelect()
        {
            isSelected = false;
            OnPropertyChanged((Expression<Func<bool>>)(() => IsSelected));
        }

        /// <summary>
        /// Removing a data-bound filter lets the parent be data-bound again and clears its
        /// data-driven state. Deleting the last filter deletes the whole group through the parent;
        /// otherwise suggestions are rebuilt for the remaining filters.
        /// </summary>
        public void DeleteChildFilter(FilterModel childFilterModel)
        {
            filterModels.Remove(childFilterModel);
            ParentModel.IsDirty = true;
            ParentModel.SupportElementSplit = true;
            if (childFilterModel.IsDataBound)
            {
                ParentModel.CanBeDataBound = true;
                ParentModel.IsDataDriven = false;
            }
            if (Filters.Count == 0)
            {
                DeleteGroup();
            }
            else
            {
                ParentModel.RebuildSuggestions(this);
            }
        }

        public void AddEmptyChildFilter(FilterModel callerFilterModel)
        {
            // If the caller is not in the list, IndexOf gives -1, and the new filter is inserted
            // at position 0.
            var index = Filters.IndexOf(callerFilterModel);

            FilterModel addingFilter = new FilterModel(this)
            {
                TechType = callerFilterModel.TechType,
                AutoComplete = AutoComplete,
            };
            // The new filter starts with a copy of the caller's suggestions; the null-conditional
            // check treats a missing list as empty.
            if (callerFilterModel.Suggestions?.Count > 0)
            {
                foreach (var suggestion in callerFilterModel.Suggestions)
                {
                    addingFilter.Suggestions.Add(suggestion);
                }
            }

            // Inserting directly after the caller also subscribes the new filter through the
            // CollectionChanged handler.
            Filters.Insert(index + 1, addingFilter);

            ParentModel.IsDirty = true;
            ParentModel.SupportElementSplit = true;
        }

        public void CreateBlankGroup()
        {
            ParentModel.AddBlankGroup();
        }

        public void DeleteGroup()
        {
            ParentModel.DeleteGroup(this);
        }

        public void ValidateGroup()
        {
            ParentModel.OnValidationRequest();
        }

        private bool autoComplete;

        /// <summary>
        /// Sets AutoComplete on each existing child without storing the value on the group; the
        /// AutoComplete property setter does both.
        /// </summary>
        public void SetAutoCompletMode(bool state)
        {
            foreach (FilterModel item in Filters)
            {
                item.AutoComplete = state;
            }
        }
    }
}
