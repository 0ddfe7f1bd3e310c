using System.Windows;
using System.Windows.Controls;
using ArtOfTest.WebAii.Design.UI.PropertyEditor.Models;

namespace ArtOfTest.WebAii.Design.UI.PropertyEditor.Editors
{
    /// <summary>
    /// Interaction logic for ModifierKeysEditor.xaml
    /// </summary>
    public partial class ModifierKeysEditor : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModifierKeysEditor"/> class.
        /// </summary>
        public ModifierKeysEditor()
        {
            InitializeComponent();

            DataContextChanged += ModifierKeysEditor_DataContextChanged;

            IsVisibleChanged += ModifierKeysEditor_IsVisibleChanged;
        }

        /// <summary>
        /// Event handler for the Is Visible Changed Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModifierKeysEditor_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The change is written back when the editor becomes hidden, not on each checkbox
            // click.
            if (!(bool)e.NewValue)
            {
                //Unloaded - do update
                object modelContext = Resources["modelContext"];
                if (modelContext != null && modelContext is ModifierKeysBindObject)
                {
                    (modelContext as ModifierKeysBindObject).Model.UpdateDataObject();
                }
            }
        }

        private void ModifierKeysEditor_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            object modelContext = Resources["modelContext"];
            if (modelContext != null && modelContext is ModifierKeysBindObject)
            {
                (modelContext as ModifierKeysBindObject).Model.BoundObject = e.NewValue;
            }
        }
    }
}
