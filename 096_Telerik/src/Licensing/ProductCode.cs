namespace Telerik.Licensing
{
    /// <summary>
    /// Product identifier strings. ProductUsedPayload sends the same text as UIWpf.
    /// </summary>
    internal class ProductCode
    {
        public const string UIAspNetAjax = "RCAJAX";
        public const string UIAspNetMvc = "KENDOUIMVC";        
        public const string UIWpf = "RCWPF";
        public const string UISilverlight = "RCSL";
        public const string UIWinForms = "RCWF";
        public const string UIWindowsUniversal = "RCWP8";
    }
}
