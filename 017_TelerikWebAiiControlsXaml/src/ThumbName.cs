/*
 * Four thumb kinds valued 0 to 3; default(ThumbName) is SingleThumb.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public enum ThumbName
    {
        SingleThumb,
        StartThumb,
        MiddleThumb,
        EndThumb
    }
}
