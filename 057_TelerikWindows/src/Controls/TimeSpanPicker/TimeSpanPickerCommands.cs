namespace Telerik.Windows.Controls
{
    using System.Windows.Input;

    /// <summary>
    /// Commands of the <see cref="RadTimeSpanPicker"/> drop-down: clear the value, close the drop-down.
    /// </summary>
    public static class TimeSpanPickerCommands
    {
        public static readonly RoutedUICommand Clear = new RoutedUICommand(LocalizationManager.GetString("Clear") ?? "Clear", "Clear", typeof(TimeSpanPickerCommands));

        public static readonly RoutedUICommand Close = new RoutedUICommand(LocalizationManager.GetString("Close") ?? "Close", "Close", typeof(TimeSpanPickerCommands));
    }
}
