/*
 * Holds the three results that derived comparison converters choose from: BadObject when a
 * comparison fails, GoodObject when it passes, and NeutralObject for unusable input, with
 * BadObject as the fallback when NeutralObject is null.
 */
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Wpf;


namespace ArtOfTest.WebAii.Design.UI
{
    public abstract class PerformanceComparedItemToObjectMultiConverter : SimpleMultiValueConverterExtensionBase
    {
        public object BadObject
        {
            get;
            set;
        }

        public object GoodObject
        {
            get;
            set;
        }

        public object NeutralObject
        {
            get;
            set;
        }
    }
}
