/*
 * Imports winmm calls that count MIDI output and input devices and that read one output device's
 * capabilities into a MIDIOUTCAPS struct.
 */
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
    public static class WINMM
    {
        [DllImport("winmm.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern uint midiOutGetNumDevs();
        [DllImport("winmm.dll", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern uint midiInGetNumDevs();

        /// <summary>
        /// cbMidiOutCaps must be the struct's marshalled size, for example Marshal.SizeOf of
        /// MIDIOUTCAPS.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "midiOutGetDevCapsW", ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern Win32.MMRESULT midiOutGetDevCaps(Win32.UINT_PTR uDeviceID, [Out] out MIDIOUTCAPS caps, uint cbMidiOutCaps);
    }
}
