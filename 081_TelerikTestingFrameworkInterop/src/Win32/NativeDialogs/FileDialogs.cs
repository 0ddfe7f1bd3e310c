/*
 * Lets the user pick a folder through the shell's COM file dialog and returns its file system
 * path. Both methods follow the same steps: build the dialog, add folder-picking flags to its
 * current options, show it modally over the given parent window, then read the chosen item's path.
 * They return true with the path only when every step reports S_OK and a non-zero string pointer
 * comes back; otherwise they return false and selectedFolder stays empty.
 */
using System;

namespace Telerik.TestingFramework.Interop.Win32.NativeDialogs
{
	public static class FileDialogs
	{
		public static bool ShowVistaOpenFolderDialog(out string selectedFolder, IntPtr parentWndHandle)
		{
			selectedFolder = string.Empty;

			IFileDialog pFileDialog = (IFileDialog)new FileOpenDialogRCW();

			FILEOPENDIALOGOPTIONS fos;
			// Options are read first so the OR below keeps the dialog's defaults and only adds the
			// folder and file system flags.
			pFileDialog.GetOptions(out fos);
			fos |= (FILEOPENDIALOGOPTIONS.FOS_PICKFOLDERS | FILEOPENDIALOGOPTIONS.FOS_FORCEFILESYSTEM | FILEOPENDIALOGOPTIONS.FOS_NOVALIDATE |
					FILEOPENDIALOGOPTIONS.FOS_NOTESTFILECREATE | FILEOPENDIALOGOPTIONS.FOS_DONTADDTORECENT);
			pFileDialog.SetOptions(fos);

			IShellItem pSelectedItem;

			// Show blocks until the dialog closes. Any result other than S_OK, such as a cancel,
			// falls through to return false, and short-circuiting means GetResult is never called
			// then.
			if (pFileDialog.Show((HWND)parentWndHandle) == HRESULT.S_OK &&
				pFileDialog.GetResult(out pSelectedItem) == HRESULT.S_OK)
			{
				UINT_PTR lpszFileSysPath;
				// SIGDN_FILESYSPATH gives a path only for file system items, so any other choice
				// fails here and the method returns false.
				if (pSelectedItem.GetDisplayName(SIGDN.SIGDN_FILESYSPATH, out lpszFileSysPath) == HRESULT.S_OK &&
					lpszFileSysPath != UINT_PTR.Zero)
				{
					try
					{
						selectedFolder = System.Runtime.InteropServices.Marshal.PtrToStringAuto((IntPtr)lpszFileSysPath);
						return true;
					}
					finally
					{
						// The shell allocates the path string with CoTaskMem, so it is freed after
						// being copied into a managed string, even on return or if marshaling
						// throws.
						System.Runtime.InteropServices.Marshal.FreeCoTaskMem((IntPtr)lpszFileSysPath);
					}
				}
			}

			return false;
		}

		public static bool ShowVistaSaveFolderDialog(out string selectedFolder, IntPtr parentWndHandle)
		{
			selectedFolder = string.Empty;

			// Uses the save dialog but otherwise runs the same steps as the open version.
			IFileDialog pFileDialog = (IFileDialog)new FileSaveDialogRCW();

			FILEOPENDIALOGOPTIONS fos;
			pFileDialog.GetOptions(out fos);
			fos |= (FILEOPENDIALOGOPTIONS.FOS_PICKFOLDERS | FILEOPENDIALOGOPTIONS.FOS_FORCEFILESYSTEM | FILEOPENDIALOGOPTIONS.FOS_NOVALIDATE |
					FILEOPENDIALOGOPTIONS.FOS_NOTESTFILECREATE | FILEOPENDIALOGOPTIONS.FOS_DONTADDTORECENT);
			pFileDialog.SetOptions(fos);

			IShellItem pSelectedItem;

			if (pFileDialog.Show((HWND)parentWndHandle) == HRESULT.S_OK &&
				pFileDialog.GetResult(out pSelectedItem) == HRESULT.S_OK)
			{
				UINT_PTR lpszFileSysPath;
				if (pSelectedItem.GetDisplayName(SIGDN.SIGDN_FILESYSPATH, out lpszFileSysPath) == HRESULT.S_OK &&
					lpszFileSysPath != UINT_PTR.Zero)
				{
					try
					{
						selectedFolder = System.Runtime.InteropServices.Marshal.PtrToStringAuto((IntPtr)lpszFileSysPath);
						return true;
					}
					finally
					{
						System.Runtime.InteropServices.Marshal.FreeCoTaskMem((IntPtr)lpszFileSysPath);
					}
				}
			}

			return false;
		}
	}
}
