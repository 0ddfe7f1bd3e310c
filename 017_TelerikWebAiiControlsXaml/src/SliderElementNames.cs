/*
 * Gathers the slider's template part names: step buttons, tick bars, template names, and thumb
 * names for single and range layouts. Each vertical thumb name holds the same string as its
 * horizontal twin, so the value alone does not show which orientation it came from.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class SliderElementNames
    {
        /// <summary>
        /// The horizontal and vertical step buttons have distinct strings, unlike the thumbs below.
        /// </summary>
        public const string HorizontalIncreaseButtonName = "IncreaseButton";
        public const string HorizontalDecreaseButtonName = "DecreaseButton";
        public const string VerticalIncreaseButtonName = "VerticalIncreaseHandle";
        public const string VerticalDecreaseButtonName = "VerticalDecreaseHandle";
        public const string LeftTickBarName = "TopTickBar";
        public const string RightTickBarName = "BottomTickBar";
        public const string TopTickBarName = "TopTickBar";
        public const string BottomTickBarName = "BottomTickBar";
        public const string HorizontalTemplateName = "HorizontalTemplate";
        public const string HorizontalRangeTemplateName = "HorizontalRangeTemplate";
        public const string HorizontalSingleThumbTemplateName = "HorizontalSingleThumbTemplate";
        public const string HorizontalSingleThumbName = "SingleThumbHost";
        public const string HorizontalRangeStartThumbName = "RangeStartThumb";
        public const string HorizontalRangeEndThumbName = "RangeEndThumb";
        public const string HorizontalRangeMiddleThumbName = "RangeMiddleThumb";
        public const string VerticalRangeTemplateName = "VerticalRangeTemplate";
        public const string VerticalSingleThumbTemplateName = "VerticalSingleThumbTemplate";
        public const string VerticalSingleThumbName = "SingleThumbHost";
        public const string VerticalRangeStartThumbName = "RangeStartThumb";
        public const string VerticalRangeEndThumbName = "RangeEndThumb";
        public const string VerticalRangeMiddleThumbName = "RangeMiddleThumb";
        /// <summary>
        /// Generic thumb names: StartThumb, MiddleThumb and EndThumb match the ThumbName member
        /// names, while the single-thumb string in this class is SingleThumbHost.
        /// </summary>
        public const string StartThumbName = "StartThumb";
        public const string EndThumbName = "EndThumb";
        public const string MiddleThumbName = "MiddleThumb";
    }
}
