/*
 * Base class for the translator groups of Rad controls. It supplies a group name from the group's
 * namespace, one import for web tests, a fixed order and colour, and the assembly version. It also
 * lists the six general verification types shared by each group.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;

#endregion

namespace Telerik.WebAii.Design.Translators.Html.Common
{
    public abstract class RadTranslatorGroup : TranslatorGroup, IVerificationProvider
    {
        public override string Name
        {
            // Example: a group in the AsyncUpload namespace is named "RadAsyncUpload for ASP.NET
            // AJAX Translators".
            get { return RadControlLocator.GetControlNamespaceName(GetType()) + " for ASP.NET AJAX Translators"; }
        }

        public override Dictionary<TestType, string[]> ImportStatements
        {
            get
            {
                // Generated web tests import the namespace of the Rad control wrappers.
                return new Dictionary<TestType, string[]>()
				{
					{TestType.Web, new[] {"Telerik.WebAii.Controls.Html"}},
				};
            }
        }

        public override int Order
        {
            get
            {
                return 5;
            }
        }

        public override string Version
        {
            get
            {
                // This is the version of the assembly holding these groups, so every group in it
                // reports the same value.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public override Color IdentifyColor
        {
            get
            {
                // The getter ignores assigned values; the setter only forwards them to the base
                // class.
                return Color.FromArgb(255, 204, 255, 0);
            }
            set
            {
                base.IdentifyColor = value;
            }
        }

        public override TechnologyType TechnologyType
        {
            get
            {
                return TechnologyType.Html;
            }
        }

        public Type[] GetVerifications()
        {
            // These general checks apply to any control. Translators such as AsyncUploadTranslator
            // add their own control-specific lists.
            return new Type[]
                {
                    typeof(ExistsVerificationDescriptor),
                    typeof(VisibleVerificationDescriptor),
                    typeof(ContentVerificationDescriptor),
                    typeof(AttributeVerificationDescriptor),
                    typeof(StyleVerificationDescriptor),
                    typeof(EnabledVerificationDescriptor),
                };
        }
    }
}
