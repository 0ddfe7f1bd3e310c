using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Extensions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Chart series item label.
    /// </summary>
    public class ChartSeriesItemLabel : ItemsControl
    {
        #region Fields


        /// <summary>
        /// Both fields are set once at assignment; the colour is null for a non-solid foreground.
        /// </summary>
        Color itemLabelColor = null;
        string labelText = null;
        #endregion

        #region Public

        /// <summary>
        /// Gets the item label text
        /// </summary>
        public virtual string LabelText
        {
            // Virtual so derived label wrappers can supply their text another way.
            get { return this.labelText; }
        }

        /// <summary>
        ///Gets the color of the itemLabel
        /// </summary>
        public Color ItemLabelColor
        {
            get { return this.itemLabelColor; }
        }
        

          /// <summary>
        ///Gets the value of the selected color.
        /// </summary> 
        public string SelectedItemLabelColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.ItemLabelColor);
            }
        }
     
        #endregion

        #region Overrides
        /// <summary>
        /// Gets control's xaml tag.
        /// </summary>
        public override string XamlTag
        {
            get { return "seriesitemlabel"; }
        }

        /// <summary>
        /// Assigns the given reference to the current instance.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // The first TextBlock is dereferenced without a null check, so a label with no
            // TextBlock fails here before the null-checked text read below.
            SolidColorBrush brush = Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>().Foreground as SolidColorBrush;
            this.itemLabelColor = brush == null ? null : brush.Color;

            // The same TextBlock is found a second time; the result is used only for the text.
            ArtOfTest.WebAii.Silverlight.UI.TextBlock text = this.Find.ByType<ArtOfTest.WebAii.Silverlight.UI.TextBlock>();
            if (text != null)
            {
                this.labelText = text.Text;
            }
        }
        #endregion
    }
}
