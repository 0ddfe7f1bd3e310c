/*
 * Enums naming the answer to a download prompt and the kind of error an HTML media element
 * reports.
 */
namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    using ArtOfTest.Common.Win32;
    
    
    public enum DownloadOption
    {
        Save,
        Cancel
    }

    public enum HtmlMediaError
    {
        None,
        Aborted,
        Network,
        Decode,
        SrcNotSupported
    }
}
