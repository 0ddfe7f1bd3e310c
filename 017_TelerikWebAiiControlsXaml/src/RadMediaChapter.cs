/*
 * Represents one chapter of a media item or player. It exposes the title as the first text found
 * in the element, its first Image, and a Position string read from the automation property of that
 * name.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadMediaChapter : Control
    {
        #region Public
        public RadMediaChapter() { }
        public string Title
        {
            get
            {
                return Helper.GetFirstText(this);
            }
        }

        public Image Image
        {
            get
            {
                return this.Find.ByType<Image>();
            }
        }

        /// <summary>
        /// Returned as the raw string of the Position property, not parsed into a time value.
        /// </summary>
        public string Position
        {
            get
            {
                return (string)this.GetProperty(RadMediaChapter.positionProperty);
            }
        }


        public override string XamlTag
        {
            get
            {
                return Mappings.Get("radmediachapter");
            }
        }

        public override void InitializeMappings(MappingsCollection mappings)
        {
            mappings.Add("radmediachapter", "radmediachapter");
        }
        #endregion

        #region Private
        static AutomationProperty positionProperty = new AutomationProperty("Position", typeof(string));
        #endregion
    }
}
