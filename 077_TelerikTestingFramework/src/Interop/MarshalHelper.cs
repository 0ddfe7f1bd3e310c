using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.ConstrainedExecution;

using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop.Win32;

namespace Telerik.TestingFramework.Interop
{
	/// <summary>
	/// Provides for marshalling to/from object-oriented environments and non-OO managed and unmanaged environments.
	/// </summary>
	public static class MarshalHelper
	{
	#region Fields
		/// <summary>
		/// Every access is under a lock, so concurrent callers share one cache safely; sizes are
		/// computed once per type.
		/// </summary>
		private static Dictionary<Type, UINT_PTR> s_marshalSizeOfCache = new Dictionary<Type, UINT_PTR>();
	#endregion Fields

	#region Methods
		/// <summary>
		/// Gets the number of bytes in the specified type.
		/// </summary>
		/// <typeparam name="T">The type to get the size of.</typeparam>
		/// <returns>The size, in bytes, of the specified type.</returns>
		public static UINT_PTR SizeOf<T>()
		{
			UINT_PTR uiptrRetVal;
			Type t = typeof(T);
			lock (s_marshalSizeOfCache)
			{
				if (!s_marshalSizeOfCache.TryGetValue(t, out uiptrRetVal))
				{
					// Marshal.SizeOf(char) reports 1 because of ANSI marshalling, so it is forced
					// to 2 for UTF-16 buffers.
					if (t == typeof(char))
						uiptrRetVal = (UINT_PTR)2;
					else if (t == typeof(DateTime))
						uiptrRetVal = SizeOf<long>();
					else if (t.IsType(typeof(Enum)))
						uiptrRetVal = (UINT_PTR)Marshal.SizeOf(Enum.GetUnderlyingType(t));
					else
						uiptrRetVal = (UINT_PTR)Marshal.SizeOf(t);
					s_marshalSizeOfCache.Add(t, uiptrRetVal);
				}
			}
			return uiptrRetVal;
		}
			
		/// <summary>
		/// Gets the number of bytes in the type of the specified reference.
		/// </summary>
		/// <typeparam name="T">The type to get the size of.</typeparam>
		/// <param name="target">A value of type <typeparamref name="T"/>. This argument is ignored.</param>
		/// <returns>The size, in bytes, of the specified type.</returns>
		public static UINT_PTR SizeOf<T>(T target)
		{
			return SizeOf<T>();
		}

		/// <summary>
		/// Converts an unmanaged array of unmanaged pointers into an array of managed marshallable structures.
		/// </summary>
		/// <typeparam name="T">The type of object to convert to.</typeparam>
		/// <param name="pointers">The list of pointers to convert.</param>
		/// <returns>An array of structures converted from the specified unmanaged pointers.</returns>
		/// <remarks>
		/// It is the responsibility of the caller to free the unmanaged pointers referenced by <paramref name="pointers"/>.
		/// </remarks>
		public static T[] PtrArrayToStructureArray<T>(IList<UINT_PTR> pointers) where T : struct
		{
			var t = new T[pointers.Count];
			for (int i = 0; i < pointers.Count; i++) t[i] = PtrToStructure<T>(pointers[i]);
			return t;
		}

		/// <summary>
		/// Marshals data from an unmanaged block of memory to a newly allocated managed object of the specified type.
		/// </summary>
		/// <typeparam name="T">The type of structure to convert the unmanaged memory to.</typeparam>
		/// <param name="pointer">A pointer to an unmanaged block of memory.</param>
		/// <returns>A structure of type <typeparamref name="T"/> containing the data copied from the (<paramref name="pointer"/>) unmanaged block.</returns>
		public static T PtrToStructure<T>(UINT_PTR pointer) where T : struct
		{
			return (T)Marshal.PtrToStructure(pointer, typeof(T));
		}

		/// <summary>
		/// Marshals data from a sequence of unmanaged memory pointers to a newly allocated array of <typeparamref name="T"/> structures.
		/// </summary>
		/// <typeparam name="T">The type of structure to convert the unmanaged memory to.</typeparam>
		/// <param name="pointer">A pointer to the start of the array.</param>
		/// <param name="lCount">A count of the number of items in the array - NOT the number of bytes in the array, as would be the case for, e.g. <see cref="Marshal.SizeOf(object)"/>.</param>
		/// <returns>An array of structures of type <typeparamref name="T"/> containing the data copied from the (<paramref name="pointer"/>) unmanaged block.</returns>
		public static T[] PtrToStructureArray<T>(UINT_PTR pointer, long lCount) where T : struct
		{
			// The element stride is the marshalled size of T. The pointer must reference lCount
			// contiguous elements.
			int iSizeOfPointer = (int)SizeOf<T>();
			var t = new T[lCount];
			UINT_PTR pv = (UINT_PTR)pointer;
			for (long l = 0; l < lCount; l++)
			{
				t[l] = PtrToStructure<T>(pv);
				pv += (UINT_PTR)iSizeOfPointer;
			}
			return t;
		}
		
		/// <summary>
		/// Converts an array of <see cref="SafeHandle"/> objects to an array of unmanaged pointers held by the handles in the array.
		/// </summary>
		/// <param name="handles">The handles to convert to unmanaged pointers.</param>
		/// <returns>An array of unmanaged pointers held by the specified handles.</returns>
		public static UINT_PTR[] ToIntPtrArray(this SafeHandle[] handles)
		{
			// The handles get no AddRef, so the raw values are valid only while the handles stay
			// open.
			return handles.ConvertAll(t => (UINT_PTR)t.DangerousGetHandle());
		}
	#endregion Methods
	}
}
