using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI.PropertyEditor
{
    /// <summary>
    /// A static class representing the group of commands in the property editor
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Created lazily on first access and then shared for the life of the process.
        /// </summary>
        static RoutedUICommand _showTargetEditor;
        static RoutedUICommand _rebindPropertyEditor;

        public static RoutedUICommand ShowTargetEditor
        {
            get
            {
                if (_showTargetEditor == null)
                {
                    _showTargetEditor = new RoutedUICommand();
                }
                return _showTargetEditor;
            }
        }

        /// <summary>
        /// Command to invoke when properties have been added or removed from the object
        /// been bound to, and we need to rebind again
        /// </summary>
        public static RoutedUICommand RebindPropertyEditor
        {
            get
            {
                if (_rebindPropertyEditor == null)
                {
                    _rebindPropertyEditor = new RoutedUICommand();
                }
                return _rebindPropertyEditor;
            }
        }
    }
}
