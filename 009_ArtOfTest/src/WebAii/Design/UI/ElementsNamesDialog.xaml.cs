/*
 * Dialog content that lists several elements with editable friendly names, backed by the
 * ElementsNamesViewModel the constructor sets as DataContext. Rows are added to
 * ViewModel.ElementsNames as ElementNameViewModel items. On OK, OnPrePrompt checks every
 * FriendlyName with ElementNameValidator and shows a single error if any fails. Each row raises
 * property change only when a value really changes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.Windows.Controls;
using MessageBoxes = Telerik.TestStudio.BaseUI.UI.MessageBoxes;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class ElementsNamesDialog : ModalDialogContentBase
    {
        public ElementsNamesDialog()
        {
            InitializeComponent();
            DataContext = new ElementsNamesViewModel();
        }

        public ElementsNamesViewModel ViewModel
        {
            get
            {
                // Cast with as, so this is null if DataContext later holds some other type.
                return DataContext as ElementsNamesViewModel;
            }
        }

        public override bool OnPrePrompt(DialogResult prompt)
        {
            if (prompt == DialogResult.Cancel)
                return true;
            // Any stops at the first invalid friendly name, and an empty list passes; only
            // FriendlyName is checked, never ElementName.
            if (ViewModel.ElementsNames.Any(x => !ElementNameValidator.IsValidName(x.FriendlyName)))
            {
                MessageBoxes.ShowErrorDialog(ElementNameValidator.Error);
                return true;
            }

            return false;
        }

        public override string Title
        {
            get { return "Add To Elements Repository"; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override DialogResult[] GetButtons()
        {
            return new[] { DialogResult.OK };
        }

        public override string OverrideButtonText(DialogResult button)
        {
            if (button == DialogResult.OK)
                return "Add Elements";

            return string.Empty;
        }
    }


    public class ElementsNamesViewModel : ViewModelBase
    {
        public ObservableCollection<ElementNameViewModel> ElementsNames
        {
            get { return _elementsNames; }
        }
           
        /// <summary>
        /// Readonly and exposed only through a getter, so the list instance never changes; as an
        /// ObservableCollection it reports adds and removes to bound views.
        /// </summary>
        private readonly ObservableCollection<ElementNameViewModel> _elementsNames = new ObservableCollection<ElementNameViewModel>();
    }

    public class ElementNameViewModel : ViewModelBase
    {
        private string _elementName;
        private string _friendlyName;

        public ElementNameViewModel(string elementName, string friendlyName)
        {
            _elementName = elementName;
            _friendlyName = friendlyName;
        }

        public string ElementName
        {
            get { return _elementName; }
            set
            {
                // String != compares by value, so assigning the same text raises no
                // PropertyChanged.
                if (_elementName != value)
                {
                    _elementName = value;
                    OnPropertyChanged("ElementName");
                }
            }
        }
        public string FriendlyName
        {
            get { return _friendlyName; }
            set
            {
                if (_friendlyName != value)
                {
                    _friendlyName = value;
                    OnPropertyChanged("FriendlyName");
                }
            }
        }
    }
}
