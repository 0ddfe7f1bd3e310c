using System;
using System.Reflection;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight
{
    /// <summary>
    /// The intrinsic translator group of Silverlight (XAML): the translation manager's default group for
    /// Silverlight, the group of a match that no other group makes; the recording surface leaves it out of
    /// its translator cache like the HTML one. Its order is the lowest, so any other group that knows an
    /// element wins. It holds no translators of its own: a XAML element that no group knows is recorded by
    /// the default translator (XamlIntrinsicTranslator).
    /// </summary>
    public class SilverlightIntrinsicTranslatorGroup : TranslatorGroup
    {
        public override void LoadLocators()
        {
        }

        public override string Name
        {
            get { return "Silverlight Intrinsic Translators"; }
        }

        public override int Order
        {
            get { return 0; }
        }

        public override string Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Silverlight; }
        }
    }
}
