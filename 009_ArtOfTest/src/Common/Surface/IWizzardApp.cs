/*
 * A menu application whose Start returns a wizard screen.
 */
namespace ArtOfTest.Common.Surface
{
    internal interface IWizzardApp : IMenuApplication
    {
        IWizzardScreen Start();
    }
}
