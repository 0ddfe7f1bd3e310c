/*
 * Base for the Xaml control translator groups. A subclass supplies ControlName, and the group
 * builds its display name from it. It reports a fixed order, color and icon, plus Silverlight and
 * WPF support. It gives the namespaces to import for each test type and takes its version from
 * this assembly. GetVerifications lists the general verification descriptors offered at group
 * level.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.ComponentModel.Design;
using System.Drawing;


namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    #region RadControlTranslatorGroup

    public abstract class RadControlTranslatorGroup : TranslatorGroup, IVerificationProvider
    {
        #region Properties

        #region Control Name

        /// <summary>
        /// Each subclass returns the control's name, for example "BulletGraph", which Name then
        /// extends.
        /// </summary>
        public abstract string ControlName { get; }

        #endregion

        #region Friendly Name

        public override string Name
        {
            get
            {
                // With ControlName "BulletGraph", this returns "BulletGraph for Xaml Translators".
                return ControlName + " for Xaml Translators";
            }
        }

        #endregion

        #region Order

        public override int Order { get { return 6; } }

        #endregion

        #region Version

        /// <summary>
        /// GetExecutingAssembly returns the assembly that holds this getter, so every subclass
        /// reports this library's version, even one declared in another assembly.
        /// </summary>
        public override string Version { get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }

        #endregion

        #region Color

        public override System.Drawing.Color IdentifyColor
        {
            get
            {
                // A fixed opaque color with red 204, green 255 and blue 0; the getter returns it
                // whatever value was last set.
                return System.Drawing.Color.FromArgb(255, 204, 255, 0);
            }
            set
            {
                // A set value is passed to the base class but is not read back by the getter
                // above.
                base.IdentifyColor = value;
            }
        }

        #endregion

        #region Icon

        public override Image IdentifyIcon
        {
            get
            {
                // Default icon for groups; BulletGraphGroup overrides it with its own image.
                return Telerik.WebAii.Design.Translators.Xaml.Properties.Resources.Controls;
            }
        }

        #endregion

        #region Import Statements


        public override Dictionary<ArtOfTest.Common.Design.Extensibility.TestType, string[]> ImportStatements
        {
            get
            {
                // A new dictionary is built on each read, so a caller that changes it does not
                // affect later reads.
                Dictionary<ArtOfTest.Common.Design.Extensibility.TestType, string[]> statements =
                    new Dictionary<ArtOfTest.Common.Design.Extensibility.TestType, string[]>();


                // Web tests import Telerik.WebAii.Controls.Xaml, while WPF tests import its Wpf
                // sub-namespace instead.
                statements.Add(TestType.Web, new string[] { "Telerik.WebAii.Controls.Xaml" });
                statements.Add(TestType.Wpf, new string[] { "Telerik.WebAii.Controls.Xaml.Wpf" });
                return statements;
            }
        }

        #endregion

        #region Provider Type

        public override TechnologyType TechnologyType { get { return TechnologyType.Silverlight | TechnologyType.Wpf; } }

        #endregion

        #endregion

        #region Method: GetVerifications

        public Type[] GetVerifications()
        {
            // Collects seven descriptor types in a fixed order and returns them as a new array.
            // Six come from the Silverlight descriptors namespace, and the exists check comes from
            // the general one.
            List<Type> validationTypes = new List<Type>();

            validationTypes.Add(typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.GeneralPropertyVerificationDescriptor));
            validationTypes.Add(typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.VisibilityVerificationDescriptor));
            validationTypes.Add(typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.EnabledVerificationDescriptor));
            validationTypes.Add(typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.NoMotionVerificationDescriptor));
            validationTypes.Add(typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.ExistsVerificationDescriptor));
            validationTypes.Add(typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.LocationVerificationDescriptor));
            validationTypes.Add(typeof(ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.ToolTipVerificationDescriptor));

            return validationTypes.ToArray(); 
        }

        #endregion
    }

    #endregion
}
