using System.Windows;

namespace ArtOfTest.WebAii.Design.UI.PropertyEditor.Models
{
    /// <summary>
    /// Model to be bound to the Modifier Keys Editor Xaml
    /// </summary>
    public class ModifierKeysBindObject : DependencyObject
    {
        /// <summary>
        /// The default value is a single model instance shared by every bind object that does not
        /// set Model.
        /// </summary>
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(ModifierKeysModel), typeof(ModifierKeysBindObject), new PropertyMetadata(new ModifierKeysModel()));

        /// <summary>
        /// Gets the Model the is set as the DataContext for the Modifier Keys Editor
        /// </summary>
        public ModifierKeysModel Model
        {
            get { return (ModifierKeysModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }
    }
}
