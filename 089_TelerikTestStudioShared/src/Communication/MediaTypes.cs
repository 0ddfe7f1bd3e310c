/*
 * Supplies the MIME type strings used for HTTP content. Each is a read-only static property that
 * returns the same literal on every read.
 */
namespace Telerik.TestStudio.Shared.Communication
{
  public static class MediaTypes
  {
    public static string ApplicationJson
    {
      get { return "application/json"; }
    }

    public static string ApplicationXml
    {
      get { return "application/xml"; }
    }

    public static string TextJson
    {
      get { return "text/json"; }
    }

    public static string TextXml
    {
      get { return "text/xml"; }
    }

    public static string ApplicationOctet
    {
      get { return "application/octet-stream"; }
    }

    public static string ApplicationUrlEncoded
    {
      get { return "application/x-www-form-urlencoded"; }
    }
  }
}
