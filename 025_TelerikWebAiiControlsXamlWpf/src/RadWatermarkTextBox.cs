/*
 * Text box wrapper that reads the watermark text from its first TextBlock and reports visibility
 * from the opacity of WatermarkVisualElement.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadWatermarkTextBox : TextBox, IRadWatermarkTextBox
    {
        #region Properties

        public string WaterMark
        {
            get
            {
                return Find.ByType<TextBlock>().Text;
            }
        }

        public bool IsWatermarkVisible
        {
            get
            {
                // Only an opacity of exactly 0 counts as hidden, so 0.01 is reported as visible.
                if (Find.ByName("WatermarkVisualElement").Opacity == 0)
                    return false;
                else
                    return true;
            }
        }

        #endregion
    }
}
