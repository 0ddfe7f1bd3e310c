/*
 * Tells whether the automation host is the Silverlight application itself or a test application.
 */
namespace ArtOfTest.WebAii.Silverlight
{
    public enum AutomationHostType
    {
        SilverlightApp,
        TestApp
    }
}
