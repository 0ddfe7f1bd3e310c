/*
 * Installs a mouse hook on the thread that owns a given window and records where the left mouse
 * button was last released, so other code can poll for it. InstallHook and UninstallHook each act
 * only once per hook instance, so repeated calls do nothing. Between them, the handler fills the
 * shared flag, button and coordinate fields on each left-button-up it sees. The handler only ever
 * sets the flag to true, so callers clear ReceivedMouseUp themselves before waiting for the next
 * release.
 */
using System;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Recorder;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Design.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
	{
	internal class SilverlightRecorderHook
		{
		bool _receivedMouseUp = false;
		LocalWindowsHook _hook = null;
		MouseButtons _button;
		int _x;
		int _y;

		public void InstallHook(IntPtr recorderWindowHandle)
			{
			if (_hook == null)
				{
				_hook = new LocalWindowsHook(NativeMethods.HookType.WH_MOUSE);
				_hook.HookInvoked += _hook_HookInvoked;
                int unused;
				// The process id output is discarded; only the window's thread id is used, and the
				// hook sees only mouse messages for that thread.
				int threadId = NativeMethods.User32.GetWindowThreadProcessId(recorderWindowHandle, out unused);

				_hook.Install(threadId);
				}
			}

		public void UninstallHook()
			{
			if (_hook != null)
				{
				_hook.Uninstall();
				_hook.HookInvoked -= _hook_HookInvoked;
				_hook = null;
				}
			}

		void _hook_HookInvoked(object sender, HookEventArgs e)
			{
			// Only HC_ACTION callbacks are recorded; any other hook code is traced and ignored.
			if (e.HookCode == NativeMethods.HC_ACTION)
				{
				TraceInfo.Recording.WriteLine("Hook fired; message {0}",
					((NativeMethods.WindowsMessages)(int)e.wParam).ToString());

				if ((int)e.wParam == (int)NativeMethods.WindowsMessages.WM_LBUTTONUP)
					{
					_receivedMouseUp = true;
					_button = MouseButtons.Left;
					// For WH_MOUSE, lParam points to a MOUSEHOOKSTRUCT whose pt holds the release
					// point in screen coordinates.
					MOUSEHOOKSTRUCT data = (MOUSEHOOKSTRUCT)Marshal.PtrToStructure(e.lParam, typeof(MOUSEHOOKSTRUCT));
					_x = data.pt.x;
					_y = data.pt.y;
					}
				}
			else
				{
				TraceInfo.Recording.WriteLine("Hook fired (peek - ignored)");
				}
			}

		/// <summary>
		/// Returns true if a mouse up log item was received while waiting
		/// </summary>
		public bool ReceivedMouseUp
			{
			get { return _receivedMouseUp; }
			set { _receivedMouseUp = value; }
			}

		public MouseButtons Button
			{
			get { return _button; }
			}

		public int X
			{
			get { return _x; }
			}

		public int Y
			{
			get { return _y; }
			}
		}
	}
