/*
 * View model for starting element mapping. It holds a mapping mode index, an application path, a
 * URL, and observable lists of recent web and WPF items. The constructor fills both lists from
 * "MapSettings.xml" through SettingsHelper, then registers them for collection synchronization
 * under one shared lock. Choosing a recent item copies its Path into SelectedUrl or SelectedApp.
 * Deleting an item removes it from its list and rewrites the whole settings file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Telerik.TestStudio.BaseUI.Base;
using ArtOfTest.WebAii.Design;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.ElementExplorer.Models
{
    public class StartMappingViewModel : ViewModelBase
    {
        int _mappingModeIndex;
        string _selectedApp = string.Empty;
        string _selectedUrl = string.Empty;
        ObservableCollection<RecentItemViewModel> _recentWpfIems = new ObservableCollection<RecentItemViewModel>();
        ObservableCollection<RecentItemViewModel> _recentWebIems = new ObservableCollection<RecentItemViewModel>();
        /// <summary>
        /// One lock object guards both collections, so bindings and any code that locks on it
        /// coordinate access to either list.
        /// </summary>
        Object _lock = new Object();
        public StartMappingViewModel()
        {
            // The lists are filled before synchronization is registered, while nothing can be
            // bound to them yet.
            LoadRecentItems();
            BindingOperations.EnableCollectionSynchronization(_recentWebIems, _lock);
            BindingOperations.EnableCollectionSynchronization(_recentWpfIems, _lock);
        }
        public int MappingModeIndex
        {
            get
            {
                return _mappingModeIndex;
            }
            set
            {
                // Notification is raised only on an actual change; the string setters below follow
                // the same pattern.
                if (_mappingModeIndex != value)
                {
                    _mappingModeIndex = value;
                    OnPropertyChanged("MappingModeIndex");
                }
            }
        }
        public string SelectedApp
        {
            get
            {
                return _selectedApp;
            }

            set
            {
                if (_selectedApp != value)
                {
                    _selectedApp = value;
                    OnPropertyChanged("SelectedApp");
                }
            }
        }

        public string SelectedUrlHTTPBased
        {
            get
            {
                if (!(_selectedUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) &&
                    !(_selectedUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
                {
                    return "http://" + _selectedUrl;
                }
                return _selectedUrl;
            }
        }
        public string SelectedUrl
        {
            get
            {
                return _selectedUrl;
            }

            set
            {
                if (_selectedUrl != value)
                {
                    _selectedUrl = value;
                    OnPropertyChanged("SelectedUrl");
                }
            }
        }

        /// <summary>
        /// Set selected URL
        /// </summary>
        public RecentItemViewModel SelectedUrlItem
        {
            // Write-only; a null item is ignored, so clearing the selection keeps the previous
            // URL.
            set
            {
                if (value != null)
                {
                    SelectedUrl = value.Path;
                }
            }
        }

        /// <summary>
        /// Set selected Application
        /// </summary>
        public RecentItemViewModel SelectedAppItem
        {
            set
            {
                if (value != null)
                {
                    SelectedApp = value.Path;
                }
            }
        }

        /// <summary>
        /// Last used WPF applications
        /// </summary>
        public ObservableCollection<RecentItemViewModel> RecentWpfIems
        {
            get { return _recentWpfIems; }
        }

        /// <summary>
        /// Last used Web applications
        /// </summary>
        public ObservableCollection<RecentItemViewModel> RecentWebIems
        {
            get { return _recentWebIems; }
        }

        public void SaveRecentItems()
        {
            // A fresh store is built on each save, so the file receives exactly the current
            // contents of both lists.
            RecentItemsStore recentStore = new RecentItemsStore();
            recentStore.WebRecentItems.AddRange(this.RecentWebIems);
            recentStore.WPFRecentItems.AddRange(this.RecentWpfIems);

            SettingsHelper.SaveXmlSettings<RecentItemsStore>(recentStore, "MapSettings.xml");

        }

        public void LoadRecentItems()
        {
            // When the loader returns null, both lists are left as they are.
            RecentItemsStore recentStore = SettingsHelper.LoadXmlSettings<RecentItemsStore>("MapSettings.xml");
            if(recentStore != null)
            {
                // Loaded items are appended, so calling this method again adds the same entries a
                // second time.
                RecentWebIems.AddRange(recentStore.WebRecentItems);
                RecentWpfIems.AddRange(recentStore.WPFRecentItems);
            }

        }

        public void DeleteRecentItem(RecentItemViewModel itemToDelete)
        {
            // The web list is checked first, so an item present in both lists is removed only from
            // the web list.
            if (RecentWebIems.Contains(itemToDelete))
                RecentWebIems.Remove(itemToDelete);
            else if(RecentWpfIems.Contains(itemToDelete))
                RecentWpfIems.Remove(itemToDelete);

            // The file is rewritten even when the item was in neither list.
            SaveRecentItems();
        }


    }
}
