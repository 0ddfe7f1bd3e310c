/*
 * Contract for asynchronously starting a browser session for a Manager.
 */
using System.Threading.Tasks;

namespace ArtOfTest.WebAii.Core
{
    internal interface ICommandProcessor
    {
        Task StartSession(Manager manager, BrowserType browserType, bool startInWindowMode, bool reuseUserData);
    }
}
