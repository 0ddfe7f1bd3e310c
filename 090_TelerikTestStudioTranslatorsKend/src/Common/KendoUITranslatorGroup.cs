/*
 * Base for the Kendo UI translator groups. It gives each group a name built from its namespace, a
 * fixed order, a fixed color, the HTML technology type, the executing assembly's version and a set
 * of general element verifications. Subclasses supply the icon and the translators.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;

namespace Telerik.TestStudio.Translators.KendoUI.Common
{
    public abstract class KendoUITranslatorGroup : TranslatorGroup, IVerificationProvider
    {
        public override string Name
        {
            // For KendoUICalendarTranslatorGroup in the KendoUI.Calendar namespace this yields
            // "KendoCalendar for KendoUI Translators".
            get { return KendoUILocator.GetControlNamespaceName(GetType()) + " for KendoUI Translators"; }
        }

        public override Dictionary<TestType, string[]> ImportStatements
        {
            get
            {
                // A new dictionary is built on every read. Generated web test code gets the Kendo controls
                // namespace imported.
                return new Dictionary<TestType, string[]>
                    {
                        {TestType.Web, new[] {"Telerik.TestingFramework.Controls.KendoUI"}}
                    };
            }
        }

        public override int Order
        {
            get { return 5; }
        }

        public override string Version
        {
            // Reports the version of the assembly holding this code, so every group defined in it
            // shares one version.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public override System.Drawing.Color IdentifyColor
        {
            // The getter always returns this fixed opaque color (alpha 255); the setter passes its
            // value to the base, but the getter does not read it back.
            get { return System.Drawing.Color.FromArgb(255, 251, 99, 32); }
            set
            {
                base.IdentifyColor = value;
            }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }

        /// <summary>
        /// General checks offered for any Kendo element; KendoUICalendarTranslator lists its
        /// calendar-specific ones separately.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new[] { typeof(ExistsVerificationDescriptor),
                             typeof(VisibleVerificationDescriptor),
                             typeof(ContentVerificationDescriptor),
                             typeof(AttributeVerificationDescriptor),
                             typeof(StyleVerificationDescriptor),
                             typeof(EnabledVerificationDescriptor)};
        }
    }
}
