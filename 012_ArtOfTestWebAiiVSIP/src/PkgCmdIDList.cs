/*
 * Gathers the package's numeric command IDs as uint constants, one per command: explorer and
 * recording windows, settings, and new-project creation.
 */
namespace ArtOfTest.WebAiiVSIP
{
    internal static class PkgCmdIDList
    {
        public const uint cmdidDomExplorerCmd = 0x100;
        public const uint cmdidRecordingSurfaceCmd = 0x102;
        public const uint cmdidTestExplorerCmd = 0x103;
        public const uint cmdidElementsExplorerCmd = 0x104;
        public const uint cmdidSettingsCmd = 0x105;
        public const uint cmdidCreateNewProject = 0x300;
    }
}
