using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.WebExtensions.StartPageProvider;

namespace ArtOfTest.WebAii.WebExtensions.StartPageProviderFactory
{
    /// <summary>
    /// The interface for the StartPageProviderFactory
    /// </summary>
    public interface IStartPageProviderFactory
    {
        /// <summary>
        /// This method is called to get the proper StartPageProvider implementation
        /// </summary>
        /// <param name="browserType">The browser for which the web extension is being launched</param>
        /// <returns>The StartPageProvider implementation needed to launch the extension</returns>
        IStartPageProvider GetStartPageProvider(BrowserType browserType);
    }
}
