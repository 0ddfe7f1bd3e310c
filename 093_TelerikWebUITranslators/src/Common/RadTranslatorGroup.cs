/*
 * Base for translator groups that takes the group's display name and import namespace from the
 * concrete subclass's full type name, and fixes its order, version and colour.
 */
using System;
using System.Drawing;

namespace Telerik.Web.UI.Translators.Common
{
    public abstract class RadTranslatorGroup : ArtOfTest.WebAii.Design.Extensibility.TranslatorGroup
    {
        #region Properties

        public override string Name
        {
            // Takes the fifth dot-separated segment, so
            // Telerik.Web.UI.Translators.RadUpload.UploadTranslatorsGroup gives "RadUpload for
            // ASP.NET AJAX Translators"; a type name with fewer than five segments throws.
            get { return GetType().FullName.Split('.')[4] + " for ASP.NET AJAX Translators"; }
        }

        public override string[] ImportStatements
        {
            get
            {
                var name = GetType().FullName;
                // Cuts the type name at its last dot, leaving the namespace, e.g.
                // "Telerik.Web.UI.Translators.RadUpload".
                return new[] { name.Substring(0, name.LastIndexOf('.')) };
            }
        }

        public override int Order
        {
            get { return 5; }
        }

        public override string Version
        {
            get { return "2008.3.1314.35"; }
        }

        public override Color IdentifyColor
        {
            get
            {
                return Color.FromArgb(255, 204, 255, 0);
            }
            set
            {
                base.IdentifyColor = value;
            }
        }

        #endregion
    }
}
