/*
 * Called after each SetValue with the changed object and change details.
 */
namespace Telerik.Windows.Base
{
    public delegate void RadPropertyChangedCallback(RadDependencyObject sender, RadDependencyPropertyChangedEventArgs e);
}
