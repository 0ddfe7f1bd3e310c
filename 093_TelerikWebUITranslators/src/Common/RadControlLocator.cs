using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.Web.UI.Translators.Common
{
    /// <summary>
    /// Base for the control locators: derives the display name from the namespace and marks matched
    /// elements as containers.
    /// </summary>
    public abstract class RadControlLocator : BaseLocator
    {
        #region Properties

        /// <summary>
        /// Controls the name that will be displayed for this locator in the "Add Translation Layer to Project" dialog
        /// </summary>
        public override string Name
        {
            // Takes the fifth namespace segment; for
            // Telerik.Web.UI.Translators.RadComboBox.ComboBoxTranslator that is "RadComboBox",
            // giving "RadComboBoxTranslator". A type with fewer than five segments throws here.
            get { return GetType().FullName.Split('.')[4] + "Translator"; }
        }

        public override bool IdentifyAsContainer
        {
            get { return true; }
        }

        #endregion
    }
}
