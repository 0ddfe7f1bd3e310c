/*
 * Plain holder pairing a tab id with a window id; both start at zero.
 */
namespace Telerik.TestingFramework.CDP
{
    internal class TabInformation
    {
        public int TabId { get; set; }

        public int WindowId { get; set; }
    }
}
