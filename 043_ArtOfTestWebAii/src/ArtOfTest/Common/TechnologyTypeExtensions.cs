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
    }
}
