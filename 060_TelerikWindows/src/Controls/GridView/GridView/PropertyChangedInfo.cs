/*
 * Holds a property name and a flag marking whether it was handled.
 */
namespace Telerik.Windows.Controls.GridView.GridView
{
    internal class PropertyChangedInfo
    {
        public string PropertyName { get; set; }

        public bool Handled { get; set; }
    }
}
