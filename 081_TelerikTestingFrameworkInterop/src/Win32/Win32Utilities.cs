using Microsoft.Win32.SafeHandles;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Telerik.TestingFramework.Interop.Win32
{
	// Helper functionality exposed for convinience and logical grouping (idea = extension methods).
	public static class Win32Utilities
	{
		/// <summary>
		/// Produces "&lt;short path&gt;,&lt;entry point&gt; &lt;extra&gt;"; e.g. short path
		/// C:\PROGRA~1\x.dll, entry "Run", extra "a b" gives "C:\PROGRA~1\x.dll,Run a b". strFinal
		/// stays null on any failure.
		/// </summary>
		public static Win32ErrorCode BuildRunDll32Parameters(string strModulePath, string strEntryPointName, string strExtraParameters, out string strFinal)
		{
			strFinal = null;

			//
			// 1) Get short path for the 32 bit dll...
			//
			string strShortPath = KERNEL32.GetShortPathName(strModulePath, 260);
			// Return the last error right away, before any other call can overwrite it.
			if (strShortPath == null)
				return KERNEL32.GetLastError();

			//
			// Protect against the fact that the path 
			// contains special symbols that would break our
			// use of it as a parameter of rundll32.exe.
			// Don't dare reset the last error OR do not fail with error code.
			// We do not want any additional complications.
			//
			if (strShortPath.IndexOfAny(new char[] { ' ', ',', '"' }) != -1)
				return Win32ErrorCode.ERROR_FILE_INVALID;

			//
			// 2) Build parameters for rundll32.exe
			//
			//
			// !!! IMPORTANT !!! 
			// starting with Win 7, a space character is required right after the comma; 
			// otherwise the entry point function will not be called ! the parameters may also
			// not be passed to the function
			//
			strFinal = string.Format("{0},{1} {2}", strShortPath, strEntryPointName, strExtraParameters);

			return Win32ErrorCode.ERROR_SUCCESS;
		}

		/// <summary>
		/// Creates a System.Threading.WaitHandle from the given raw Win32 HANDLE. Please use this with caution: 
		/// doing this may lead to "leaking" the HANDLE without having its associated event and/or resources disposed.
		/// </summary>
		/// <param name="uiRawHandleValue"></param>
		/// <returns></returns>
		public static System.Threading.WaitHandle CreateWaitHandle(UINT_PTR uiRawHandleValue)
		{
			// The base WaitHandle holds no handle until SafeWaitHandle is assigned below.
			System.Threading.WaitHandle aWaitHandle = new UnspecializedWaitHandle();

			//
			// WARNING from the MSDN Library:
			//	This method creates a new SafeHandle instance and then stores the WaitHandle instance's existing 
			//  handle value in it. This method does not modify the handle. 
			//  However, when you call the Close method of the WaitHandle instance returned by this method, it 
			//  closes the handle. If your code calls this method using a handle that is owned by another object 
			//  (for example, the IntPtr object returned by the GetHandle method of a WaitHandle object, or the 
			//  SafeHandle obtained by the SafeHandle property), the handle can be closed more than once. 
			//  Specifically, it can be closed by each WaitHandle object that you create. 
			//
			aWaitHandle.SafeWaitHandle = new SafeWaitHandle((IntPtr)uiRawHandleValue, true);

			// The returned object owns the raw value: closing or finalizing it closes the handle,
			// so the caller must not close it elsewhere.
			return aWaitHandle;
		}

		/// <summary>
		/// A specialization of WaitHandle that is used for disposal of Win32 events passed in unmanaged 
		/// HANDLE-s between processes.
		/// </summary>
		private class UnspecializedWaitHandle : System.Threading.WaitHandle
		{
			public UnspecializedWaitHandle()
				: base() { }
		}

		/// <summary>
		/// Attempts to delete the services with the given names.
		/// </summary>
		public static void DeleteServices(params string[] serviceNames)
		{
			DeleteServices((IEnumerable<string>)serviceNames);
		}
		/// <summary>
		/// Attempts to delete the services with the given names.
		/// </summary>
		public static void DeleteServices(IEnumerable<string> serviceNames)
		{
			// Only DELETE access is requested; that is all OpenService and DeleteService need
			// here.
			using (SC_HANDLE scManager = ADVAPI32.OpenSCManager(null,
				null, ServiceManagerAccessRights.DELETE))
			{
				if (scManager.IsInvalid)
					throw new Win32Exception("Unable to open the service controller.");

				// Deletion stops at the first failure, and services earlier in the sequence stay
				// deleted. An empty sequence only opens and closes the manager.
				foreach (string serviceName in serviceNames)
					using (SC_HANDLE scService = ADVAPI32.OpenService(scManager,
						serviceName, ServiceAccessRights.DELETE))
					{
						if (scService.IsInvalid)
							throw new Win32Exception("Unable to open the service to perform deletion.");

						if (!ADVAPI32.DeleteService(scService))
							throw new Win32Exception("Unable to delete the service.");
					}
			}
		}

		/// <summary>
		/// Only the argument string is built and then dropped; the result is the build status.
		/// </summary>
		public static Win32ErrorCode LaunchRunDll32For32BitModule(string strModulePath, string strEntryPointName, string strParameters)
		{
			Win32ErrorCode eResult = Win32ErrorCode.ERROR_SUCCESS;

			//
			// 1) Build parameters for rundll32.exe
			//
			string strFinal;
			eResult = BuildRunDll32Parameters(strModulePath, strEntryPointName, strParameters, out strFinal);

			return eResult;
		}

		public static Win32ErrorCode LaunchRunDll32For64BitModule(string strModulePath, string strEntryPointName, string strParameters)
		{
			Win32ErrorCode eResult = Win32ErrorCode.ERROR_SUCCESS;

			//
			// 1) Build parameters for rundll32.exe
			//
			string strFinal;
			eResult = BuildRunDll32Parameters(strModulePath, strEntryPointName, strParameters, out strFinal);

			return eResult;
		}

		public static DateTime RetrieveLinkerTimestampFromPEHeader(string strFilePath)
		{
			// The header must lie within the first 2048 bytes. Bytes past the end of a shorter
			// file stay zero.
			byte[] data = new byte[2048];
			using (System.IO.Stream s = new System.IO.FileStream(strFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				s.Read(data, 0, 2048);
			}

			// If offset + 8 is beyond 2044, ToInt32 throws ArgumentException. A negative offset
			// throws ArgumentOutOfRangeException.
			int offset = BitConverter.ToInt32(data, 60); //COFF header offset is at 0x3c
			int secondsSince1970 = BitConverter.ToInt32(data, offset + 8); //Linker Timestamp is 8 bytes away from COFF header
			DateTime linkTimeStamp = new DateTime(1970, 1, 1, 0, 0, 0);
			// The value is seconds since the Unix epoch in UTC; e.g. 86400 adds one day. The
			// result has DateTimeKind.Unspecified.
			linkTimeStamp = linkTimeStamp.AddSeconds(secondsSince1970);

			return linkTimeStamp;
		}

		/// <summary>
		/// Throws Win32Exception on failure; the description is applied as given.
		/// </summary>
		public static void SetServiceDescription(SC_HANDLE hService, string strDescription)
		{
			SERVICE_DESCRIPTION sDescription = new SERVICE_DESCRIPTION { lpDescription = strDescription };

			// change the service description.
			if (!ADVAPI32.ChangeServiceConfig2(hService, ServiceConfigInfoLevel.SERVICE_CONFIG_DESCRIPTION,
				ref sDescription))
			{
				throw new Win32Exception("Failed call to ChangeServiceConfig2(SERVICE_CONFIG_DESCRIPTION).");
			}
		}
	}
}
