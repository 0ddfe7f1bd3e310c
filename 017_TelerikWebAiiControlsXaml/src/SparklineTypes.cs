/*
 * Five sparkline kinds, named in lowercase, so their ToString text is lowercase too.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum SparklineTypes
    {
        radareasparkline,
        radscattersparkline,
        radcolumnsparkline,
        radwinlosssparkline,
        radlinearsparkline
    }
}
