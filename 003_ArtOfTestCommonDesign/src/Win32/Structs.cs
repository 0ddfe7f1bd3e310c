/*
 * Managed mirrors of Win32 structures and constants for platform invoke: blending, messages,
 * keyboard hooks, painting, mouse tracking, rectangles, brushes, points and sizes, plus hook type
 * ids and Internet Explorer feature ids. Field order follows the native layouts. C# structs
 * default to sequential layout, so they marshal field by field, and only BLENDFUNCTION asks for
 * byte packing.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ArtOfTest.Common.Design.Win32
{
    /// <summary>
    /// Four bytes with no padding; SourceConstantAlpha runs from 0, fully transparent, to 255,
    /// which applies the source's per-pixel alpha unchanged.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct BLENDFUNCTION
    {
        public byte BlendOp;
        public byte BlendFlags;
        public byte SourceConstantAlpha;
        public byte AlphaFormat;
    }

    /// <summary>
    /// The native message point is split into pt_x and pt_y, which keeps the same layout as an
    /// inline POINT.
    /// </summary>
    struct MSG
    {
        public IntPtr hwnd;
        public int message;
        public IntPtr wParam;
        public IntPtr lParam;
        public int time;
        public int pt_x;
        public int pt_y;
    }

    /// <summary>
    /// Field order matches the low-level keyboard hook data: key code, scan code, flags, time,
    /// extra info.
    /// </summary>
    struct KeyboardHookStruct
    {
        public int VirtualKeyCode;

        public int ScanCode;

        public int Flags;

        public int Time;

        public int ExtraInfo;

    }

    /// <summary>
    /// The eight Reserved ints take 32 bytes together, matching the native reserved byte block;
    /// rcPaint spans four ints, like RECT.
    /// </summary>
    struct PAINTSTRUCT
    {
        public IntPtr hdc;
        public int fErase;
        public Rectangle rcPaint;
        public int fRestore;
        public int fIncUpdate;
        public int Reserved1;
        public int Reserved2;
        public int Reserved3;
        public int Reserved4;
        public int Reserved5;
        public int Reserved6;
        public int Reserved7;
        public int Reserved8;
    }

    /// <summary>
    /// cbSize must hold the structure's size before the native call reads it; TRACKMOUSEEVENTS has
    /// the same layout under a different window field name.
    /// </summary>
    struct TRACKMOUSEEVENT
    {
        public UInt32 cbSize;
        public UInt32 dwFlags;
        public IntPtr hwndTrack;
        public UInt32 dwHoverTime;
    }

    struct TRACKMOUSEEVENTS
    {
        public UInt32 cbSize;
        public UInt32 dwFlags;
        public IntPtr hWnd;
        public UInt32 dwHoverTime;
    }

    struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    struct LOGBRUSH
    {
        public UInt32 lbStyle;
        public UInt32 lbColor;
        public UInt32 lbHatch;
    }

    struct POINT
    {
        public int x;
        public int y;
    }

    struct SIZE
    {
        public int cx;
        public int cy;
    }

    /// <summary>
    /// Values are the Windows hook ids passed to SetWindowsHookEx; the two low-level hooks, 13 and
    /// 14, watch input system-wide.
    /// </summary>
    enum HookType
    {
        WH_JOURNALRECORD = 0,
        WH_JOURNALPLAYBACK = 1,
        WH_KEYBOARD = 2,
        WH_GETMESSAGE = 3,
        WH_CALLWNDPROC = 4,
        WH_CBT = 5,
        WH_SYSMSGFILTER = 6,
        WH_MOUSE = 7,
        WH_HARDWARE = 8,
        WH_DEBUG = 9,
        WH_SHELL = 10,
        WH_FOREGROUNDIDLE = 11,
        WH_CALLWNDPROCRET = 12,

        WH_KEYBOARD_LL = 13,
        WH_MOUSE_LL = 14
    }

    #region Enums
    /// <summary>
    /// Ids run in sequence from 1; FEATURE_ENTRY_COUNT is one past the last feature and counts them
    /// rather than naming a feature.
    /// </summary>
    enum INTERNETFEATURELIST
    {
        FEATURE_ZONE_ELEVATION = 1,                           // Zone Elevation for Process

        FEATURE_MIME_HANDLING = 2,                            // MIME Handling
        FEATURE_MIME_SNIFFING = 3,                            // MIME Sniffing
        FEATURE_WINDOW_RESTRICTIONS = 4,                      // Popup Window Restrictions
        FEATURE_WEBOC_POPUPMANAGEMENT = 5,                    // Web OC Popup
        FEATURE_BEHAVIORS = 6,                                // Behaviors
        FEATURE_DISABLE_MK_PROTOCOL = 7,                      // Disable MK Protocol
        FEATURE_LOCALMACHINE_LOCKDOWN = 8,                    // Local Machine Lockdown
        FEATURE_SECURITYBAND = 9,                             // Security Band
        FEATURE_RESTRICT_ACTIVEXINSTALL = 10,                 // Restrict ActiveX Install
        FEATURE_VALIDATE_NAVIGATE_URL = 11,                   // Validate Navigate URL
        FEATURE_RESTRICT_FILEDOWNLOAD = 12,                   // Restrict File Download
        FEATURE_ADDON_MANAGEMENT = 13,                        // Add-on Management
        FEATURE_PROTOCOL_LOCKDOWN = 14,                       // Protocol Lockdown
        FEATURE_HTTP_USERNAME_PASSWORD_DISABLE = 15,          // Http Username Password Disable
        FEATURE_SAFE_BINDTOOBJECT = 16,                       // SafeBindToObject
        FEATURE_UNC_SAVEDFILECHECK = 17,                      // UNC Saved File Check
        FEATURE_GET_URL_DOM_FILEPATH_UNENCODED = 18,  // Get Url Dom FilePath Unencoded
        FEATURE_TABBED_BROWSING = 19,                         // Tabbed Browsing
        FEATURE_SSLUX = 20,
        FEATURE_DISABLE_NAVIGATION_SOUNDS = 21,
        FEATURE_DISABLE_LEGACY_COMPRESSION = 22,
        FEATURE_FORCE_ADDR_AND_STATUS = 23,                   // Controls whether the address and status bars are forced on.
        FEATURE_XMLHTTP = 24,
        FEATURE_DISABLE_TELNET_PROTOCOL = 25,                 // Disable the telnet protocol
        FEATURE_FEEDS = 26,                                   // Controls whether CDF and RSS channels are allowed to be used.
        FEATURE_BLOCK_INPUT_PROMPTS = 27,

        FEATURE_ENTRY_COUNT = 28
    }
    #endregion
}
