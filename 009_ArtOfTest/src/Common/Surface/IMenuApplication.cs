using ArtOfTest.WebAii.Design;
using System.Windows.Media.Imaging;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Exposes members used by the highlight menu display options for this application.
    /// </summary>
    internal interface IMenuApplication
    {
        /// <summary>
        /// Called with the hosting menu. The Menu property returns that host.
        /// </summary>
        void Initialize(IMenu menuHost);
        BitmapSource ApplicationIcon { get; }
        BitmapSource ApplicationIconRollover{get;}
        string DisplayName { get; }
        IMenu Menu { get; }
        bool SupportsFreezeMode { get; }
        TechnologyType Technology { get; }
        /// <summary>
        /// TechnologySpecific indicates whether the app applies only to the given Technology.
        /// </summary>
        bool TechnologySpecific { get; }
    }   
}
