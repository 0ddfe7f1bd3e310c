/*
 * Reports a browser's setup state; NotInstalled is 0 and the default, and OK is 2.
 */
namespace ArtOfTest.WebAii.Core
{
  public enum BrowserConfigurationStatus
  {
    NotInstalled,
    NotConfigured,
    OK,
  }
}
