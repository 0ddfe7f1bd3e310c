using System;
using System.Reflection;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf
{
    /// <summary>
    /// The intrinsic translator group of WPF (declared nowhere in the first commit; written from the WPF recording
    /// surface's manager, after the Silverlight one): the manager's group for WPF and the one its translator cache
    /// covers. Its order is the lowest, so any other group that knows an element wins; it holds no translators of
    /// its own, a WPF element no group knows is recorded by the manager's default translator.
    /// </summary>
    public class WpfIntrinsicTranslatorGroup : TranslatorGroup
    {
        public override void LoadLocators()
        {
        }

        public override string Name
        {
            get { return "WPF Intrinsic Translators"; }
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
            get { return TechnologyType.Wpf; }
        }
    }
}
