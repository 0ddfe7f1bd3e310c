/*
 * Named integer constants for desktop control types. Because they are const, each value is copied
 * into the caller's compiled code, so changing a value here only reaches callers that are
 * recompiled.
 */
namespace ArtOfTest.WebAii.DesktopAutomation
{
    public class DesktopControlTypeIds
    {
        public const int Button = 50000;
        public const int CheckBox = 50002;
        public const int ComboBox = 50003;
        public const int DataItem = 50029;
        public const int DataGrid = 50028;
        public const int Text = 50020;
        public const int ListView = 50008;
        public const int ListViewItem = 50007;
        public const int ProgressBar = 50012;
        public const int Edit = 50004;
        public const int RadioButton = 50013;
        public const int TreeView = 50023;
        public const int TreeViewItem = 50024;
        public const int Window = 50032;
        public const int Tab = 50018;
        public const int TabItem = 50019;    
    }
}
