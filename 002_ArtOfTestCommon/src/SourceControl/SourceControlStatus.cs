/*
 * Flags for a file's source control state. Each member is a separate bit, so values combine; for
 * example, LocallyModified | RemotelyModified is 0xC.
 */
using System;

namespace ArtOfTest.Common.SourceControl
{
    [Flags]
    enum SourceControlStatus
    {
        Uncontrolled        = 0x1,
        Unmodified          = 0x2,
        LocallyModified     = 0x4,
        RemotelyModified    = 0x8,
        Added               = 0x10,
        RemotelyDeleted     = 0x20,
        LocallyDeleted      = 0x40,
        Offline             = 0x80
    }
}
