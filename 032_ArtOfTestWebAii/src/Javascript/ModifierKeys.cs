/*
 * Bit flags for modifier keys, one bit per generic and left-side Alt, Control, Shift and Meta; Max
 * sets all eight bits, 0xFF.
 */
using System;


namespace ArtOfTest.WebAii.Javascript
{
    [Flags]
    public enum ModifierKeys : int
    {
        Min = None,
        None = 0x00,
        Alt = 0x01,
        Control = 0x02,
        Shift = 0x04,
        Meta = 0x08,
        LeftAlt = 0x10,
        LeftControl = 0x20,
        LeftShift = 0x40,
        LeftMeta = 0x80,

        Max = LeftMeta | LeftShift | LeftControl | LeftAlt | Meta | Shift | Control | Alt
    }
}
