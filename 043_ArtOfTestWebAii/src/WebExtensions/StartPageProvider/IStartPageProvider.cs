using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.WebExtensions.Enums;

namespace ArtOfTest.WebAii.WebExtensions.StartPageProvider
{
    /// <summary>
    /// The interface for all the StartPageProviders to be implemented
    /// </summary>
    public interface IStartPageProvider
    {
        /// <summary>
        /// This method returns the list of supported browserTypes
        /// </summary>
        /// <returns>The list of supported browserTypes</returns>
        IList<BrowserType> GetSupportedBrowserTypes();

        /// <summary>
        /// This method returns all the start page files to be copied to the extension output folder
        /// </summary>
        /// <returns>The dictionary key:filename, value:filecontent</returns>
        IDictionary<string, byte[]> GetStartPageFiles();

        /// <summary>
        /// This method retrieves the startpage url
        /// </summary>
        /// <param name="webServerPort">The web server port</param>
        /// <param name="socketPort">The socket port</param>
        /// <param name="extensionLoadingTimeout">The extension Loading Timeout</param>
        /// <param name="extensionMode">The extension mode</param>
        /// <param name="areWebComponetsEnabled">are web components enabled or not</param>
        /// <returns></returns>
        string GetStartPageUrl(int webServerPort, 
            int socketPort, 
            int extensionLoadingTimeout, 
            WebExtensionMode extensionMode,
            bool areWebComponetsEnabled);
    }
}
