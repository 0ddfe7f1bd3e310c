/*
 * Reads a watermark text box's state from its visual tree: the watermark text comes from the first
 * TextBlock found, and its visibility from the opacity of the element named
 * WatermarkVisualElement.
 */
using ArtOfTest.WebAii.Silverlight.UI;
namespace Telerik.WebAii.Controls.Xaml
{
    public class RadWatermarkTextBox : TextBox,
        IRadWatermarkTextBox
    {
        #region Ctor

        /// <summary>
        /// Creates automation instance
        /// </summary>
        public RadWatermarkTextBox()
        { 
        }

        #endregion

        #region Public Properties

        public string WaterMark
        {
            get
            {
                return this.Find.ByType<TextBlock>().Text;
            }
        }

        public bool IsWatermarkVisible
        {
            get
            {
                // Any nonzero opacity, such as 0.3, counts as visible.
                if (this.Find.ByName("WatermarkVisualElement").Opacity != 0)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion
    }
}
