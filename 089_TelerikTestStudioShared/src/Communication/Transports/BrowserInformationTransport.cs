/*
 * Carries one browser's type, version string and configured flag in the browser calls of both
 * communication layers. The fields are plain, with no validation.
 */
using Telerik.TestStudio.Shared.Communication.Enums;

namespace Telerik.TestStudio.Shared.Communication.Transports
{
  public class BrowserInformationTransport
  {
    private BrowserType _type;
    private string      _version;
    private bool        _isConfigured;

    public BrowserType Type
    {
      get { return _type; }
      set { _type = value; }
    }

    public string Version
    {
      get { return _version; }
      set { _version = value; }
    }

    public bool IsConfigured
    {
      get { return _isConfigured; }
      set { _isConfigured = value; }
    }
  }
}
