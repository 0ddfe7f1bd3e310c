/*
 * Groups translator view models under one technology heading in the translator settings tree and
 * derives a tri-state Enabled from its children. Setting Enabled pushes the value down to every
 * child. Any child property change is relayed as a change of this group's Enabled, so bound check
 * boxes stay current. Items added to the collection are hooked up automatically and get this group
 * as their Parent.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.UI
{
    public class TranslatorGroupViewModel : TranslatorGroupBaseViewModel
    {        
        readonly ObservableCollection<TranslatorGroupBaseViewModel> children;        
        public TranslatorGroupViewModel(TranslatorGroupType translatorGroupType)
        {
            TranslatorGroupType = translatorGroupType;
            children = new ObservableCollection<TranslatorGroupBaseViewModel>();
            children.CollectionChanged += new NotifyCollectionChangedEventHandler(ChildrenCollectionChanged);
        }        

        public override ObservableCollection<TranslatorGroupBaseViewModel> Children
        {
            get 
            {
                return children;
            }
        }

        public override bool? Enabled
        {
            get
            {
                // All is true on an empty sequence, so a group without children reports true;
                // children true and false together give null.
                if (children.All(x => x.Enabled == true))
                {
                    return true;
                }
                if (children.All(x => x.Enabled == false))
                {
                    return false;
                }
                return null;
            }
            set
            {
                // Each child's set raises its own notification, which Item_PropertyChanged relays,
                // so there is at least one relayed notification per child before the final one. A
                // null reaching a leaf item throws there.
                children.ToList().ForEach(x => x.Enabled = value);
                OnPropertyChanged("Enabled");
            }
        }

        public TranslatorGroupType TranslatorGroupType { get; private set; }

        public override string Name
        {
            get
            {
                switch (TranslatorGroupType)
                {
                    case TranslatorGroupType.Html:
                        return "HTML";
                    case TranslatorGroupType.Wpf:
                        return "Windows Presentation Foundation";
                    case TranslatorGroupType.Silverlight:
                        return "Silverlight";
                    case TranslatorGroupType.Base:
                        return "HTML Base";
                    case TranslatorGroupType.Rad:
                        return "Telerik ASP.NET AJAX";
                    case TranslatorGroupType.Kendo:
                        return "Kendo UI for JQuery";
                    case TranslatorGroupType.KendoAngular:
                        return "Kendo UI for Angular";
                    case TranslatorGroupType.Blazor:
                        return "SynoNia for Blazor";
                    default:
                        // Any group type without a case above shows this fallback name.
                        return "no name";
                }
            }
        }

        public override object IdentifyIcon
        {
            get { return null; }
        }

        private void ChildrenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                // Removed children are unhooked so they no longer trigger this group's
                // notifications.
                foreach (object item in e.OldItems)
                {
                    ((TranslatorGroupBaseViewModel)item).PropertyChanged -= Item_PropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (TranslatorGroupBaseViewModel item in e.NewItems)
                {
                    item.PropertyChanged += Item_PropertyChanged;
                    // Parent is set only for items that arrive through this collection.
                    item.Parent = this;
                }
            }
        }
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays every child property change, whatever its name, as Enabled so the derived
            // tri-state is re-read.
            OnPropertyChanged("Enabled");
        }
    }
}
