/*
 * Abstract node for a tree of translator groups. Each node exposes its Parent, Children, Name,
 * icon and a nullable Enabled state, and ShowImage defaults to false.
 */
using System.Collections.ObjectModel;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public abstract class TranslatorGroupBaseViewModel : ViewModelBase
    {
        public TranslatorGroupBaseViewModel Parent { get; set; }

        public abstract ObservableCollection<TranslatorGroupBaseViewModel> Children { get; }

        public abstract bool? Enabled { get; set; }

        public abstract object IdentifyIcon { get; }

        public abstract string Name { get; }

        public virtual bool ShowImage
        {
            get { return false; }
        }
    }
}
