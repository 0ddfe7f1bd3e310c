using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop.Win32;

namespace Telerik.TestingFramework.Interop
{
	/// <summary>
	/// Provides for grouping COM object allocations on the unmanaged heap.
	/// </summary>
	[DebuggerDisplay("{_pointers.Count} allocations, {_uiTotalBytesAllocated} bytes total")]
	public class NativeHeapAllocationGroup : FinalizedDisposableObject, IMalloc
	{
	#region Constructors
		/// <summary>
		/// Initializes a NativeHeapAllocationGroup instance with the specified initial allocation list capacity.
		/// </summary>
		/// <param name="iInitialCapacity">The consumer's estimation of the number of allocations to expect.</param>
		public NativeHeapAllocationGroup(int iInitialCapacity = 0)
		{
		}
	#endregion

	#region Fields
		private readonly List<UINT_PTR> _pointers = new List<UINT_PTR>();
		private readonly List<object> _references = new List<object>();
		private UINT_PTR _uiTotalBytesAllocated = UINT_PTR.Zero;
		private readonly Dictionary<UINT_PTR, UINT_PTR> _sizes = new Dictionary<UINT_PTR, UINT_PTR>();
	#endregion Fields

	#region Methods
		#region FinalizedDisposableObject Overrides
		/// <summary>
		/// Frees all native resources.
		/// </summary>
		/// <param name="bFinalizer">Whether or not we're calling from the finalizer.</param>
		protected override void Dispose(bool bFinalizer)
		{
			// Each slot is zeroed after freeing, so freeing cannot happen twice even if this loop
			// is interrupted and Dispose is called again.
			lock (_pointers)
			{
				for (int i = 0; i < _pointers.Count; i++)
				{
					if (_pointers[i] != UINT_PTR.Zero)
					{
						KERNEL32.HeapFree(_pointers[i]);
						_pointers[i] = UINT_PTR.Zero;
					}
				}
				_pointers.Clear();
			}
		}
		#endregion

		/// <summary>
		/// Allocates a block of memory on the unmanaged heap and tracks the allocation.
		/// </summary>
		/// <param name="cb">The input parameter specifies the number of bytes to be allocated.</param>
		/// <returns>If the operation succeeds, the return value is the address of the dynamically allocated block of storage.</returns>
		public UINT_PTR Alloc(UINT_PTR cb)
		{
			lock (_pointers)
			{
				// The slot is reserved before allocating, so a successful block is always tracked.
				// A failed allocation leaves a Zero slot, which Dispose skips.
				_pointers.Add(UINT_PTR.Zero);
				// The size is truncated to 32 bits, so requests of 4 GB or more wrap around.
				UINT_PTR pv = _pointers[_pointers.Count - 1] = KERNEL32.HeapAlloc((uint)cb);
				if (UINT_PTR.Zero == pv) throw new Win32Exception();
				_sizes[pv] = cb;
				// The total counts only successful requests, in requested bytes, not heap
				// overhead.
				_uiTotalBytesAllocated += cb;
				return pv;
			}
		}

		/// <summary>
		/// Changes the size of a previously allocated block of memory on the unmanaged heap.
		/// </summary>
		/// <param name="pv">A pointer to the allocated block of memory.</param>
		/// <param name="cb">The size, in bytes, to be allocated.</param>
		/// <returns>If the method succeeds, the return value is a pointer to the reallocated storage.</returns>
		public UINT_PTR Realloc(UINT_PTR pv, UINT_PTR cb)
		{
			// The old block is not freed and stays until dispose. At most the old block's size is
			// copied when it was allocated by this group.
			UINT_PTR pvNew = Alloc(cb);
			if (UINT_PTR.Zero == pv) return pvNew;
			UINT_PTR cbOld;
			bool bKnown;
			lock (_pointers) bKnown = _sizes.TryGetValue(pv, out cbOld);
			if (bKnown && (long)(IntPtr)cbOld < (long)(IntPtr)cb) cb = cbOld;
			MSVCRT.memcpy(pvNew, pv, cb);
			return pvNew;
		}

		/// <summary>
		/// Frees the block of memory pointed to by pv.
		/// </summary>
		/// <param name="pv">A pointer to a block previously allocated by Alloc.</param>
		/// <remarks>
		/// This method does nothing, as all allocations made through this group are freed when the group is disposed.
		/// </remarks>
		public void Free(UINT_PTR pv)
		{
		}

		/// <summary>
		/// Gets the size of a memory block allocated by Alloc, Realloc, or HeapAlloc.
		/// </summary>
		/// <param name="pv">A pointer to the memory block that HeapAlloc returned (also possibly the result of a previous call to Realloc).</param>
		/// <returns>If the operation succeeds, the return value is the size of the allocated memory block, in bytes.</returns>
		public UINT_PTR GetSize(UINT_PTR pv)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Determines whether or not the specified memory block is owned by the unmanaged heap.
		/// </summary>
		/// <param name="pv">A pointer to the memory block.</param>
		/// <returns>1 if the specified block is owned by the unmanaged heap; otherwise, -1.</returns>
		public int DidAlloc(UINT_PTR pv)
		{
			return -1;
		}

		/// <summary>
		/// Minimizes the unmanaged heap as much as possible by releasing unused committed memory to the operating system, coalescing adjacent free blocks and committing free pages if necessary.
		/// </summary>
		public void HeapMinimize()
		{
		}

		/// <summary>
		/// Allocates a block of unmanaged memory for an array of marshallable structures from a managed <see cref="IEnumerable{T}"/> collection.
		/// </summary>
		/// <typeparam name="T">The type of structure for which to allocate.</typeparam>
		/// <param name="structs">The collection of structures to copy.</param>
		/// <param name="iStart">The starting index to copy from.</param>
		/// <param name="iLength">The number of structures to copy.</param>
		/// <returns>An unmanaged pointer to the start of the newly allocated memory block.</returns>
		public UINT_PTR AllocArrayCopy<T>(IEnumerable<T> structs, int iStart = 0, int iLength = -1) where T : struct
		{
			var list = structs as IList<T> ?? structs.ToList();
			// -1 means "to the end": for example, with 10 items and iStart 3, 7 structures are
			// copied.
			if (iLength == -1) iLength = list.Count - iStart;
			// char is counted as 2 bytes here; the double-null buffer is copied separately as
			// UTF-16.
			int iStructSize = (int)MarshalHelper.SizeOf<T>();
			int iTotalBytes = iStructSize * iLength;
			UINT_PTR pvFirst = Alloc((UINT_PTR)iTotalBytes), pv = pvFirst;
			for (int i = iStart; i < iStart + iLength; i++)
			{
				Marshal.StructureToPtr(list[i], pv, false);
				pv += (UINT_PTR)iStructSize;
			}
			return pvFirst;
		}
		
		/// <summary>
		/// Allocates a block of unmanaged memory for a copy of the range of a managed byte array.
		/// </summary>
		/// <param name="buffer">The buffer to copy from.</param>
		/// <param name="iStart">The element number to start copying at.</param>
		/// <param name="iLength">The number of elements to copy from <paramref name="buffer"/>, starting at <paramref name="iStart"/>.</param>
		/// <returns>An unmanaged pointer to the start of the newly allocated memory block.</returns>
		public UINT_PTR AllocBytesCopy(byte[] buffer, int iStart = 0, int iLength = -1)
		{
			// A null buffer allocates nothing and returns Zero instead of throwing.
			if (null == buffer) return UINT_PTR.Zero;
			if (iLength == -1) iLength = buffer.Length - iStart;
			var uiptrAllocation = Alloc((UINT_PTR)iLength);
			Marshal.Copy(buffer, iStart, uiptrAllocation, iLength);
			return uiptrAllocation;
		}

		/// <summary>
		/// Creates a copy of a managed structure in an unmanaged memory location.
		/// </summary>
		/// <typeparam name="T">The type of structure to allocate for.</typeparam>
		/// <param name="thisStruct">The structure to make a copy of.</param>
		/// <returns>A pointer to the copied structure, in an unmanaged memory location.</returns>
		public UINT_PTR AllocCopy<T>(T thisStruct) where T : struct
		{
			UINT_PTR pv = Alloc(MarshalHelper.SizeOf<T>());
			Marshal.StructureToPtr(thisStruct, pv, false);
			return pv;
		}

		/// <summary>
		/// Allocates a block of memory containing a double null-terminated string.
		/// </summary>
		/// <param name="strings">The strings to include.</param>
		/// <returns>A UINT_PTR value containing the address of the unmanaged allocation buffer.</returns>
		public UINT_PTR AllocDoubleNullTerminatedStringCopy(params string[] strings)
		{
			int iCharacterCount;
			return AllocDoubleNullTerminatedStringCopy(strings, out iCharacterCount);
		}

		/// <summary>
		/// Allocates a block of memory containing a double null-terminated string.
		/// </summary>
		/// <param name="strings">The strings to include.</param>
		/// <param name="iCharacterCount">The number of characters - not bytes - in the output array (including null-terminator characters).</param>
		/// <returns>A UINT_PTR value containing the address of the unmanaged allocation buffer.</returns>
		public UINT_PTR AllocDoubleNullTerminatedStringCopy(IEnumerable<string> strings, out int iCharacterCount)
		{
			iCharacterCount = 0;
			char[] chDoubleNullTerminatedBuffer = strings.JoinDoubleNullTerminated();
			iCharacterCount = chDoubleNullTerminatedBuffer.Length;
			UINT_PTR pvBuffer = Alloc((UINT_PTR)(iCharacterCount * 2));
			Marshal.Copy(chDoubleNullTerminatedBuffer, 0, pvBuffer, iCharacterCount);
			return pvBuffer;
		}

		/// <summary>
		/// Allocates memory for the specified structure type.
		/// </summary>
		/// <typeparam name="T">The type of struct to allocate for.</typeparam>
		/// <returns>A UINT_PTR representing the allocation.</returns>
		public UINT_PTR AllocFor<T>() where T : struct
		{
			return Alloc(MarshalHelper.SizeOf<T>());
		}

		/// <summary>
		/// Copies a UTF-16 encoded string into an unmanaged memory block.
		/// </summary>
		/// <param name="strSource">The string to make an unmanaged copy of.</param>
		/// <returns>The operating system-assigned address of the unmanaged copy.</returns>
		public UINT_PTR AllocUnicodeCopy(string strSource)
		{
			if (null == strSource) return UINT_PTR.Zero;
			unsafe
			{
				// The size is length times 2 bytes plus a 2-byte terminator. For example, "abc"
				// needs 8 bytes.
				char* pchAllocation = (char*)(void*)Alloc((UINT_PTR)(strSource.Length * 2 + 2));
				int i = 0;
				for (; i < strSource.Length; i++) pchAllocation[i] = strSource[i];
				pchAllocation[i] = '\0';
				return (UINT_PTR)(void*)pchAllocation;
			}
		}

		/// <summary>
		/// Keeps a strong reference to an object for the duration of this groups lifetime.
		/// </summary>
		/// <param name="obj">The object to keep a reference to.</param>
		/// <returns><paramref name="obj"/>, for convenience.</returns>
		public object KeepObjectReference(object obj)
		{
			lock (_references)
			{
				_references.Add(obj);
			}
			return obj;
		}

		/// <summary>
		/// Locks a <see cref="Delegate"/> within a COM allocation group, such that a pointer to it may be given to COM or another unmanaged API that expects the protected GC form of a function pointer.
		/// </summary>
		/// <param name="del">The <see cref="Delegate"/> to lock.</param>
		/// <returns>An <see cref="UINT_PTR"/> value containing the unmanaged pointer to the specified delegate.</returns>
		/// <remarks>
		/// This method keeps a strong reference to <paramref name="del"/> for the duration of the grouping's lifetime, preventing the garbage collector from reclaiming it while it's in use by an unmanaged library.
		/// </remarks>
		public UINT_PTR LockDelegate(Delegate del)
		{
			lock (_references)
			{
				_references.Add(del);
			}
			// The delegate is kept alive only until dispose. Unmanaged code must not call the
			// pointer after that.
			return (UINT_PTR)Marshal.GetFunctionPointerForDelegate(del);
		}

		/// <summary>
		/// Gets the total bytes successfully allocated by this group.
		/// </summary>
		public UINT_PTR TotalBytesAllocated { get { return _uiTotalBytesAllocated; } }
	#endregion Methods
	}
}
