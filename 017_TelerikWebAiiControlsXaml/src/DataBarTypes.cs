/*
 * Three lowercase data bar kinds, numbered 0 to 2 in declaration order.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum DataBarTypes
    {
        raddatabar,
        radstackeddatabar,
        radstacked100databar
    }
}
