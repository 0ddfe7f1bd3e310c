/*
 * Base class for translators of Rad controls in HTML pages. It marks them as containers for HTML
 * technology and names them after the control type. GetControlNamespaceName builds "Rad" plus the
 * sixth dot-separated segment of a type's full name. Action and verification classes use it to
 * build their target keys.
 */
#region

using System;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

#endregion

namespace Telerik.WebAii.Design.Translators.Html.Common
{
    public abstract class RadControlLocator : HtmlActionTranslatorBase
    {
        public override string Name
        {
            get
            {
                Type controlType = ControlType;
                // Example: a control type named Telerik.WebAii.Controls.Html.RadAsyncUpload yields
                // segment 4, "RadAsyncUpload".
                string controlName = controlType != null ? controlType.FullName.Split('.')[4] : GetControlNamespaceName(GetType());
                return controlName;
            }
        }

        public override bool IdentifyAsContainer
        {
            get
            {
                return true;
            }
        }

        public override TechnologyType TechnologyType
        {
            get
            {
                return TechnologyType.Html;
            }
        } 

        public static string GetControlNamespaceName(Type type)
        {
            // Example: Telerik.WebAii.Design.Translators.Html.AsyncUpload.X gives segment 5,
            // "AsyncUpload", so the result is "RadAsyncUpload". A name with fewer than six
            // segments throws IndexOutOfRangeException.
            return "Rad" + type.FullName.Split('.')[5];
        }
    }
}
