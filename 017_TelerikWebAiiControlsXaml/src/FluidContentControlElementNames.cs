/*
 * One content presenter name per FluidContentControlState value: SmallContent, NormalContent and
 * LargeContent.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class FluidContentControlElementNames
    {
        public const string SmallContentPresenterName = "SmallContent";
        public const string NormalContentPresenterName = "NormalContent";
        public const string LargeContentPresenterName = "LargeContent";
    }
}
