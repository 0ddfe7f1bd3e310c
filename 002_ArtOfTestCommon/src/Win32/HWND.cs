using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Wrapper struct for C language HWND style handles. Because CLS Compliance is required
    /// we can't use the IntPtr object for handles (like we would if types weren't an issue).  This
    /// provides us with the same type of functionality as the framework type.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    [DebuggerDisplay("ID = {_handle}, Text = {Text}, Class = {ClassName}")]
    public struct HWND
    {
        #region Fields

        /// <summary>
        /// Explicit layout with the single field at offset zero keeps the struct the same size and
        /// layout as a native handle, so it can be marshalled in place of IntPtr.
        /// </summary>
        [FieldOffset(0)]
        private IntPtr _handle;

        /// <summary>
        /// Represents an empty (i.e. NULL) handle
        /// </summary>
        public static readonly HWND NULL;

        /// <summary>
        /// These values rely on the implicit Int32 conversion, so each is a raw handle number
        /// rather than a real window.
        /// </summary>
        public static readonly HWND HWND_TOP = 0;
        public static readonly HWND HWND_BOTTOM = 1;
        public static readonly HWND HWND_TOPMOST = -1;
        public static readonly HWND HWND_NOTOPMOST = -2;
        /// <summary>The message-only window.</summary>
        public static readonly HWND HWND_MESSAGE = -3;
        /// <summary>Send to all toplevel windows in the system including disabled windows.</summary>
        public static readonly HWND HWND_BROADCAST = 0xffff;
        #endregion

        #region Constructors

        private HWND(IntPtr handle)
        {
            _handle = handle;
        }

        private HWND(int iHandle)
        {
            _handle = (IntPtr)iHandle;
        }

        #endregion

        #region ToString related overridden methods

        public string ToString(string strFormat)
        {
            // Casting to uint shows negative handles as unsigned hex, so HWND_TOPMOST (-1) prints
            // as FFFFFFFF instead of -1.
            return ((uint)_handle.ToInt32()).ToString(strFormat);
        }

        public override string ToString()
        {
            return ToString("X");
        }

        #endregion

        #region Overridden methods

        public override int GetHashCode()
        {
            return _handle.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is HWND)
            {
                return _handle == ((HWND)obj)._handle;
            }
            // A non-HWND argument is compared through IntPtr.Equals, so an equal IntPtr compares
            // equal but an equal Int32 does not.
            return _handle.Equals(obj);
        }

        #endregion Overridden methods

        #region Debugging/Designtime Properties (don't use in production code)

        /// <summary>
        /// Provides a more useful string when debugging HWNDs.
        /// To see this either hover over a HWND.
        /// </summary>
        private string DebuggerDisplayLabel
        {
            get
            {
                // Null is checked before IsWindow so the label never calls into the window API
                // with a zero handle.
                if (_handle == IntPtr.Zero)
                {
                    return "Null handle!";
                }
                if (!NativeMethods.User32.IsWindow(_handle))
                {
                    return "Invalid handle!";
                }
                return
                    string.Format("ID: 0x{0:X}, Text: \"{1}\", Class: \"{2}\"", (long)_handle, Text, ClassName);
            }
        }

        #endregion

        /// <summary>
        /// Used to set or determine whether the handle is null.
        /// </summary>
        public bool IsNull
        {
            get
            {
                return _handle == IntPtr.Zero;
            }
            set
            {
                // Setting true always clears the handle; setting false only throws when the handle
                // is already null and otherwise leaves it unchanged.
                if (value)
                {
                    _handle = IntPtr.Zero;
                }
                else
                {
                    if (IsNull)
                    {
                        throw new InvalidOperationException(
                            "Can't set a null HWND to an arbitrary non-null value.");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the class name of the provided window.
        /// </summary>
        public string ClassName
        {
            get
            {
                // The class name is read into a buffer of 256 characters, so longer names come
                // back truncated.
                return NativeMethods.User32.GetClassName(this, 256);
            }
        }

        public string Text
        {
            get
            {
                return NativeMethods.User32.GetWindowText(this);
            }
        }

        public IList<HWND> Children
        {
            get
            {
                return NativeMethods.User32.EnumChildWindows(this);
            }
        }

        public HWND Parent
        {
            get
            {
                return (HWND)NativeMethods.User32.GetParent(_handle);
            }
        }

        /// <summary>
        /// Retrieves the identifier of the process that created the window.
        /// </summary>
        public UInt32 ProcessId
        {
            get
            {
                UInt32 pid;
                // The return value here is the thread id and is discarded; only the out parameter
                // carries the process id.
                NativeMethods.User32.GetWindowThreadProcessId(this, out pid);
                return pid;
            }
        }

        /// <summary>
        /// TId of the thread that created the window.
        /// </summary>
        public UInt32 ThreadId
        {
            get
            {
                UInt32 pid;
                return NativeMethods.User32.GetWindowThreadProcessId(this, out pid);
            }
        }

        public System.Drawing.Rectangle WindowRect
        {
            get
            {
                NativeMethods.RECT rc = new NativeMethods.RECT();
                // A zero return means failure, and Win32Exception with no arguments picks up the
                // last native error code.
                if (NativeMethods.User32.GetWindowRect(this, ref rc) == 0)
                {
                    throw new Win32Exception();
                }
                return
                    new System.Drawing.Rectangle(rc.Left, rc.Top, rc.Width, rc.Height);
            }
            set
            {
                // Passing NULL as the insert-after window together with SWP_NOZORDER keeps the
                // current stacking order and moves and resizes only.
                if (!NativeMethods.User32.SetWindowPos(
                    this, NULL, value.Left, value.Top, value.Width, value.Height,
                    0x0204u) // SWP_NOZORDER | SWP_NOOWNERZORDER
                    )
                {
                    throw new Win32Exception();
                }
            }
        }

        #region Operators

        public static bool operator ==(HWND hwnd1, HWND hwnd2)
        {
            return (IntPtr)hwnd1._handle == hwnd2._handle;
        }

        public static bool operator !=(HWND hwnd1, HWND hwnd2)
        {
            return (IntPtr)hwnd1._handle != hwnd2._handle;
        }

        public static bool operator ==(HWND hwnd1, IntPtr hwnd2)
        {
            return hwnd1._handle == hwnd2;
        }

        public static bool operator !=(HWND hwnd1, IntPtr hwnd2)
        {
            return ((IntPtr)hwnd1._handle) != hwnd2;
        }

        public static bool operator ==(IntPtr hwnd1, HWND hwnd2)
        {
            return hwnd1 == hwnd2._handle;
        }

        public static bool operator !=(IntPtr hwnd1, HWND hwnd2)
        {
            return hwnd1 != hwnd2._handle;
        }

        /// <summary>
        /// ToInt32 throws OverflowException in a 64-bit process when the handle does not fit in 32
        /// bits.
        /// </summary>
        public int ToInt32()
        {
            return ((IntPtr)_handle).ToInt32();
        }

        public static implicit operator Int32(HWND hwnd)
        {
            return ((IntPtr)hwnd._handle).ToInt32();
        }

        public static implicit operator HWND(Int32 hwnd)
        {
            return new HWND(hwnd);
        }

        public static implicit operator IntPtr(HWND hwnd)
        {
            return hwnd._handle;
        }

        public static implicit operator HWND(IntPtr hwnd)
        {
            return new HWND(hwnd);
        }

        /// <summary>
        /// Converts an HWND to a WPF window object.  It is technically possible to return
        /// windows and controls that do not exist in the WPF window object model...in that
        /// case we return null :(
        /// </summary>
        public static implicit operator System.Windows.Window(HWND hwnd)
        {
            System.Windows.Interop.HwndSource source = System.Windows.Interop.HwndSource.FromHwnd(hwnd);
            // Returns null both when the handle has no HwndSource and when its root visual is not
            // a Window.
            return source == null ? null : source.RootVisual as System.Windows.Window;
        }

        public static implicit operator HWND(System.Windows.Window window)
        {
            if (window == null)
            {
                return NULL;
            }
            // The handle is zero if the window has not been shown or sourced yet.
            return new System.Windows.Interop.WindowInteropHelper(window).Handle;
        }

        public static implicit operator System.Windows.Forms.Control(HWND hwnd)
        {
            return System.Windows.Forms.Control.FromHandle(hwnd);
        }

        public static implicit operator HWND(System.Windows.Forms.Control control)
        {
            if (control == null)
            {
                return NULL;
            }
            // Reading Control.Handle creates the native window if it does not exist yet.
            return control.Handle;
        }

        public static implicit operator System.Windows.Forms.NativeWindow(HWND hwnd)
        {
            return System.Windows.Forms.NativeWindow.FromHandle(hwnd);
        }

        public static implicit operator HWND(System.Windows.Forms.NativeWindow control)
        {
            if (control == null)
            {
                return NULL;
            }
            return control.Handle;
        }

        /// <summary>
        /// Convert an HWND to an AutomationElement
        /// </summary>
        public static implicit operator System.Windows.Automation.AutomationElement(HWND hwnd)
        {
            return System.Windows.Automation.AutomationElement.FromHandle(hwnd);
        }

        public static implicit operator HWND(System.Windows.Automation.AutomationElement element)
        {
            if (element == null)
            {
                return NULL;
            }
            // NativeWindowHandle is read from the cached-or-current property set and is zero for
            // elements without a window of their own.
            return new HWND((int)element.Current.NativeWindowHandle);
        }
        #endregion Operators
    }
}
