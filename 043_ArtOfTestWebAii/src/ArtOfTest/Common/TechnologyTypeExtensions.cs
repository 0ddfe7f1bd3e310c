using System.Windows.Threading;

namespace ArtOfTest.Common
{
    internal static class TechnologyTypeExtensions
    {
        /// <summary>
        /// Only HTML technology reports image capture support.
        /// </summary>
        public static bool SupportsImageCapture(this TechnologyType techType)
        {
            return techType == TechnologyType.Html;
        }

        /// <summary>
        /// Whether the technology is one of the XAML kinds of SilverlightAll.
        /// </summary>
        public static bool IsSilverlight(this TechnologyType techType)
        {
            return (techType & TechnologyType.SilverlightAll) != 0;
        }
    }
}
