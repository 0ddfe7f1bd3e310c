/*
 * Groups the RadBook translators under the name "RadBook", with the Book image from the resources
 * as its icon. LoadLocators adds BookTranslator first and then BookItemTranslator, whose
 * ParentLocators point back at BookTranslator.
 */
using System.Drawing;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.Book
{
    /// <summary>
    /// RadBook Translator Group Implementation
    /// </summary>
    public class BookTranslatorGroup : RadControlTranslatorGroup
    {
        #region Properties

        /// <summary>
        /// RadControlName.
        /// </summary>
        public override string ControlName
        {
            get { return "RadBook"; }
        }

        #endregion     

        #region Functions
        //Methods

        /// <summary>
        /// LoadIcon.
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.Book;
            }
        }

        /// <summary>
        /// LoadLocators.
        /// </summary>
        public override void LoadLocators()
        {
            // Both translators are added on every call; the book translator comes before the item
            // translator that names it as parent.
            Translators.Add(new BookTranslator());
            Translators.Add(new BookItemTranslator());
        }

        #endregion
    }
}
