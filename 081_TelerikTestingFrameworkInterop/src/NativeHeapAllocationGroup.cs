/*
 * Allocates native memory blocks in groups that are freed together, and converts values between
 * managed form, strings and raw bytes. NativeHeapAllocationGroup records every pointer returned by
 * KERNEL32.HeapAlloc in a locked list. Its copy helpers for arrays, structs, byte buffers and
 * UTF-16 strings, and Realloc, all go through Alloc, so each block they make is tracked and
 * released by Dispose. The group also holds references to objects and delegates that are handed to
 * native code. UniversalConverter keeps one converter delegate per type in generic static holder
 * classes, filled in its static constructor, with marshaling fallbacks for byte conversion of
 * other types. Its boxed entry points close GetBytes or FromBytes over a runtime Type by
 * reflection and cache the closed method per type.
 */
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop
{
    /// <summary>
    /// Ties the lifetime of native heap blocks to the group: each block from Alloc stays listed in
    /// _pointers until Dispose frees it, and _references keeps managed objects reachable while the
    /// group is. Both lists are guarded by locking on the list itself.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{_pointers.Count} allocations, {_lTotalBytesAllocated} bytes total")]
    public class NativeHeapAllocationGroup : FinalizedDisposableObject, IMalloc
    {
        /// <summary>
        /// Sum of the sizes requested by successful Alloc calls, including those made by Realloc
        /// and the copy helpers; Dispose does not reset it. For example, AllocUnicodeCopy("ab")
        /// followed by AllocFor of an 8-byte struct leaves 6 + 8 = 14.
        /// </summary>
        public UINT_PTR TotalBytesAllocated
        {
            get { return _uiTotalBytesAllocated; }
        }

        /// <summary>
        /// Every allocation made by this group, in order; a failed HeapAlloc leaves a zero entry
        /// here, which Dispose skips.
        /// </summary>
        readonly List<UINT_PTR> _pointers = new List<UINT_PTR>();
        /// <summary>
        /// Objects and delegates kept reachable for native callers; nothing in this class removes
        /// them.
        /// </summary>
        readonly List<object> _references = new List<object>();
        UINT_PTR _uiTotalBytesAllocated = UINT_PTR.Zero;

        public NativeHeapAllocationGroup(int iInitialCapacity = 0)
        {

        }

        /// <summary>
        /// Ignores bFinalizer: every nonzero pointer is passed to HeapFree and zeroed, then the
        /// list is cleared, so a second call finds nothing to free. Objects held in _references are
        /// not released here.
        /// </summary>
        protected override void Dispose(bool bFinalizer)
        {
            lock (_pointers)
            {
                for (int c = 0; c < _pointers.Count; c++)
                {
                    if (_pointers[c] != UINT_PTR.Zero)
                    {
                        KERNEL32.HeapFree(_pointers[c]);
                        _pointers[c] = UINT_PTR.Zero;
                    }
                }
                _pointers.Clear();
            }
        }

        public UINT_PTR Alloc(UINT_PTR cb)
        {
            UINT_PTR uiHeapAllocation;
            lock (_pointers)
            {
                // The slot is added before HeapAlloc runs, and the result is stored at that same
                // index. If HeapAlloc returns zero, the slot stays zero, the exception leaves the
                // total unchanged, and Dispose passes over that entry.
                _pointers.Add(UINT_PTR.Zero);
                _pointers[_pointers.Count - 1] = uiHeapAllocation = KERNEL32.HeapAlloc(cb);
                if (uiHeapAllocation == UINT_PTR.Zero)
                {
                    throw new Win32Exception();
                }
                // The total grows only after a nonzero result, so it counts requested bytes, not
                // the sizes the heap actually reserved.
                _uiTotalBytesAllocated += cb;
                return uiHeapAllocation;
            }
        }

        public UINT_PTR Realloc(UINT_PTR pv, UINT_PTR cb)
        {
            // The new block belongs to this group. The smaller of cb and the old block's size is
            // copied into it from pv, and nothing is copied when pv is zero.
            UINT_PTR uiHeapAllocation = Alloc(cb);
            if (pv != UINT_PTR.Zero)
            {
                // HeapSize reports the old block's size on the process heap. With cb = 16 and a
                // 40-byte old block, 16 bytes are copied; with cb = 64, only 40 are. On failure
                // HeapSize returns (SIZE_T)-1, which ToInt64 reads as -1, so the minimum is
                // negative and the check below skips the copy.
                long lCbCopy = Math.Min(((IntPtr)cb).ToInt64(), HeapSize(KERNEL32.GetProcessHeap(), 0, (IntPtr)pv).ToInt64());
                if (lCbCopy > 0)
                {
                    MSVCRT.memcpy(uiHeapAllocation, pv, (UINT_PTR)new IntPtr(lCbCopy));
                }
            }
            // pv is neither freed nor removed from the list; if it came from this group, it is
            // released with the rest at Dispose.
            return uiHeapAllocation;
        }

        [DllImport(Constants.ModuleNames.KERNEL32)]
        private static extern IntPtr HeapSize(IntPtr hHeap, uint dwFlags, IntPtr lpMem);

        public void Free(UINT_PTR pv)
        {
        }

        public UINT_PTR GetSize(UINT_PTR pv)
        {
            throw new NotImplementedException();
        }

        public int DidAlloc(UINT_PTR pv)
        {
            return -1;
        }

        public void HeapMinimize()
        {
        }

        public UINT_PTR AllocArrayCopy<T>(IEnumerable<T> structs, int iStart = 0, int iLength = -1) where T : struct
        {
            // The sequence is copied to a list only when it is not already an IList, so indexing
            // stays direct. An iLength of -1 means everything from iStart on: for five 8-byte
            // structs with iStart 2, iLength becomes 3, 24 bytes are allocated, and items 2, 3 and
            // 4 are written at offsets 0, 8 and 16.
            IList<T> vItems = (structs as IList<T>) ?? structs.ToList();
            if (iLength == -1) { iLength = vItems.Count - iStart; }
            int iSizeofStruct = (int)MarshalHelper.SizeOf<T>();
            int iCbTotal = iSizeofStruct * iLength;
            UINT_PTR uiNativeTable = Alloc((UINT_PTR)iCbTotal);
            UINT_PTR uiCurrMemberAddress = uiNativeTable;
            // The address advances by the marshaled size each step, so elements sit back to back.
            // StructureToPtr is told not to free old contents because the block is new.
            for (int n = iStart; n < iStart + iLength; uiCurrMemberAddress += (UINT_PTR)iSizeofStruct, n++)
            {
                Marshal.StructureToPtr(vItems[n], (IntPtr)uiCurrMemberAddress, false);
            }
            return uiNativeTable;
        }

        public UINT_PTR AllocBytesCopy(byte[] buffer, int iStart = 0, int iLength = -1)
        {
            // A null buffer allocates nothing and returns zero. With -1 the copy runs to the end
            // of the array: a 10-byte buffer with iStart 4 gives a 6-byte block.
            if (buffer == null) { return UINT_PTR.Zero; }
            if (iLength == -1) { iLength = buffer.Length - iStart; }
            UINT_PTR uiNativeTable = Alloc((UINT_PTR)iLength);
            Marshal.Copy(buffer, iStart, (IntPtr)uiNativeTable, iLength);
            return uiNativeTable;
        }

        public UINT_PTR AllocCopy<T>(T thisStruct) where T : struct
        {
            // The block size is the marshaled size from MarshalHelper.SizeOf, which matches the
            // layout that StructureToPtr writes.
            UINT_PTR uiNativeStruct = Alloc(MarshalHelper.SizeOf<T>());
            Marshal.StructureToPtr(thisStruct, (IntPtr)uiNativeStruct, false);
            return uiNativeStruct;
        }

        /// <summary>
        /// Convenience overload that drops the character count.
        /// </summary>
        public UINT_PTR AllocDoubleNullTerminatedStringCopy(params string[] strings)
        {
            int iCharacterCount;
            return AllocDoubleNullTerminatedStringCopy(strings, out iCharacterCount);
        }

        public UINT_PTR AllocDoubleNullTerminatedStringCopy(IEnumerable<string> strings, out int iCharacterCount)
        {
            iCharacterCount = 0;
            char[] vEnvBlock = InteropUtilities.JoinDoubleNullTerminated(strings);
            iCharacterCount = vEnvBlock.Length;
            // iCharacterCount counts every char in the joined array, and Marshal.Copy writes two
            // bytes per char, hence the doubling.
            UINT_PTR uiBlock = Alloc((UINT_PTR)(iCharacterCount * 2));
            Marshal.Copy(vEnvBlock, 0, (IntPtr)uiBlock, iCharacterCount);
            return uiBlock;
        }

        public UINT_PTR AllocFor<T>() where T : struct
        {
            // Returns room for one T without writing into it; the caller fills it.
            return Alloc(MarshalHelper.SizeOf<T>());
        }

        public UINT_PTR AllocUnicodeCopy(string strSource)
        {
            if (strSource == null) { return UINT_PTR.Zero; }
            unsafe
            {
                // Length + 1 chars leaves room for the terminator: "abc" takes (3 + 1) * 2 = 8
                // bytes. Chars are copied one by one, so an embedded '\0' is copied too and ends
                // the string early for native readers.
                char* pszAlloc = (char*)(void*)Alloc((UINT_PTR)((strSource.Length + 1) * 2));
                int i; for (i = 0; i < strSource.Length; i++)
                {
                    pszAlloc[i] = strSource[i];
                }
                pszAlloc[i] = '\0';
                return (UINT_PTR)(void*)pszAlloc;
            }
        }

        /// <summary>
        /// Returning the argument lets a caller register and pass the object in one expression.
        /// </summary>
        public object KeepObjectReference(object obj)
        {
            lock (_references) { _references.Add(obj); }
            return obj;
        }

        /// <summary>
        /// The delegate is stored before its function pointer is handed out, so the garbage
        /// collector cannot reclaim it while native code may still call through the pointer, for as
        /// long as the group lives.
        /// </summary>
        public UINT_PTR LockDelegate(Delegate del)
        {
            lock (_references) { _references.Add(del); }
            return (UINT_PTR)Marshal.GetFunctionPointerForDelegate(del);
        }
    }


    /// <summary>
    /// Picks a converter per type through generic static classes: each closed type, such as
    /// ConverterToBytes&lt;int&gt;, has its own static delegate field, so lookup is a field read
    /// with no dictionary. Types set in the static constructor get specific converters; others fall
    /// back to the holder class's default where it has one.
    /// </summary>
    public static class UniversalConverter
    {
        static readonly System.Reflection.MethodInfo s_enumerableGetBytesMethodInfo = null;
        /// <summary>
        /// The open GetBytes&lt;T&gt; is found by name and generic arity, then closed over runtime
        /// types in GetBytesFromBoxedType.
        /// </summary>
        static readonly System.Reflection.MethodInfo s_scalarGetBytesMethodInfo = typeof(UniversalConverter).GetAllMethods().FirstOrDefault(m => m.Name == "GetBytes" && m.GetGenericArguments().Length == 1);
        /// <summary>
        /// Closed GetBytes&lt;T&gt; methods cached per type, guarded by locking on the dictionary.
        /// </summary>
        static readonly Dictionary<Type, System.Reflection.MethodInfo> s_generatedMethodInfoDictionary_GetBytes = new Dictionary<Type, System.Reflection.MethodInfo>();

        static readonly System.Reflection.MethodInfo s_enumerableFromBytesMethodInfo = null;
        /// <summary>
        /// The open FromBytes&lt;T&gt;, closed over runtime types in GetBoxedTypeFromBytes.
        /// </summary>
        static readonly System.Reflection.MethodInfo s_scalarFromBytesMethodInfo = typeof(UniversalConverter).GetAllMethods().FirstOrDefault(m => m.Name == "FromBytes" && m.GetGenericArguments().Length == 1);
        static readonly Dictionary<Type, System.Reflection.MethodInfo> s_fromBytesMethodInfoDictionary = new Dictionary<Type, System.Reflection.MethodInfo>();
        /// <summary>
        /// Returned for every empty result, so empty results share one instance.
        /// </summary>
        static readonly byte[] s_emptyByteArray = new byte[0];
        public static byte[] EmptyByteArray { get { return s_emptyByteArray; } }

        private static class ConverterToString<T>
        {
            private static Func<T, string, string> s_func;
            public static Func<T, string, string> Convert
            {
                get
                {
                    // The default ignores the format and calls ToString(); unlisted types such as
                    // bool and char use it.
                    return s_func ?? (s_func = (v, format) => { return v.ToString(); });
                }
                set { s_func = value; }
            }
        }

        private static class ConverterFromString<T>
        {
            /// <summary>
            /// There is no default: for an unlisted T, Convert is null and TryParse&lt;T&gt; throws
            /// NullReferenceException when it calls it. The delegate's strFormat parameter receives
            /// the text to parse.
            /// </summary>
            private static TryParse s_func;
            public static TryParse Convert
            {
                get { return s_func; }
                set { s_func = value; }
            }

            public delegate bool TryParse(string strFormat, out T value);
        }

        static UniversalConverter()
        {
            ConverterToString<sbyte>.Convert = (v, format) => { return v.ToString(format); };
            ConverterToString<byte>.Convert = (v, format) => { return v.ToString(format); };
            ConverterToString<Int16>.Convert = (v, format) => { return v.ToString(format); };
            ConverterToString<UInt16>.Convert = (v, format) => { return v.ToString(format); };
            ConverterToString<Int32>.Convert = (v, format) => { return v.ToString(format); };
            ConverterToString<UInt32>.Convert = (v, format) => { return v.ToString(format); };
            ConverterToString<Int64>.Convert = (v, format) => { return v.ToString(format); };
            ConverterToString<UInt64>.Convert = (v, format) => { return v.ToString(format); };
            ConverterToString<float>.Convert = (v, format) => { return v.ToString(format); };
            ConverterToString<double>.Convert = (v, format) => { return v.ToString(format); };
            ConverterToString<String>.Convert = (v, format) => { return v; };
            ConverterToString<DateTime>.Convert = (v, format) => { return v.ToString(format); };
            // TimeSpan is registered but its converter ignores the format, as the default does.
            ConverterToString<TimeSpan>.Convert = (v, format) => { return v.ToString(); };

            ConverterFromString<sbyte>.Convert = sbyte.TryParse;
            ConverterFromString<byte>.Convert = Byte.TryParse;
            ConverterFromString<bool>.Convert = bool.TryParse;
            ConverterFromString<char>.Convert = char.TryParse;
            ConverterFromString<Int16>.Convert = short.TryParse;
            ConverterFromString<UInt16>.Convert = ushort.TryParse;
            ConverterFromString<Int32>.Convert = int.TryParse;
            ConverterFromString<UInt32>.Convert = uint.TryParse;
            ConverterFromString<Int64>.Convert = long.TryParse;
            ConverterFromString<UInt64>.Convert = ulong.TryParse;
            ConverterFromString<float>.Convert = float.TryParse;
            ConverterFromString<double>.Convert = double.TryParse;
            // Strings pass through unchanged and always parse successfully.
            ConverterFromString<String>.Convert = (string strIn, out string strOut) => { strOut = strIn; return true; };
            ConverterFromString<DateTime>.Convert = DateTime.TryParse;
            ConverterFromString<TimeSpan>.Convert = TimeSpan.TryParse;

            ConverterToBytes<sbyte>.Convert = v => new[] { (byte)v };
            ConverterToBytes<byte>.Convert = v => new[] { v };
            // BitConverter writes in the machine's byte order, and the FromBytes counterparts read
            // in the same order.
            ConverterToBytes<bool>.Convert = BitConverter.GetBytes;
            ConverterToBytes<char>.Convert = BitConverter.GetBytes;
            ConverterToBytes<Int16>.Convert = BitConverter.GetBytes;
            ConverterToBytes<UInt16>.Convert = BitConverter.GetBytes;
            ConverterToBytes<Int32>.Convert = BitConverter.GetBytes;
            ConverterToBytes<UInt32>.Convert = BitConverter.GetBytes;
            ConverterToBytes<Int64>.Convert = BitConverter.GetBytes;
            ConverterToBytes<UInt64>.Convert = BitConverter.GetBytes;
            ConverterToBytes<float>.Convert = BitConverter.GetBytes;
            ConverterToBytes<double>.Convert = BitConverter.GetBytes;
            // UTF-16 little-endian with no terminator, so "hi" becomes 4 bytes.
            ConverterToBytes<String>.Convert = System.Text.Encoding.Unicode.GetBytes;
            // DateTime and TimeSpan reduce to their 8-byte tick count, so DateTime.Kind is not
            // kept and comes back as Unspecified.
            ConverterToBytes<DateTime>.Convert = v => BitConverter.GetBytes(v.Ticks);
            ConverterToBytes<TimeSpan>.Convert = v => BitConverter.GetBytes(v.Ticks);
            ConverterToBytes<byte[]>.Convert = v =>
            {
                // Copies the array so the result does not share storage with the input.
                byte[] vCopy = new byte[v.Length];
                Buffer.BlockCopy(v, 0, vCopy, 0, vCopy.Length);
                return vCopy;
            };

            ConverterFromBytes<sbyte>.Convert = (b, i) => (sbyte)b[i];
            ConverterFromBytes<byte>.Convert = (b, i) => b[i];
            ConverterFromBytes<bool>.Convert = BitConverter.ToBoolean;
            ConverterFromBytes<char>.Convert = BitConverter.ToChar;
            ConverterFromBytes<Int16>.Convert = BitConverter.ToInt16;
            ConverterFromBytes<UInt16>.Convert = BitConverter.ToUInt16;
            ConverterFromBytes<Int32>.Convert = BitConverter.ToInt32;
            ConverterFromBytes<UInt32>.Convert = BitConverter.ToUInt32;
            ConverterFromBytes<Int64>.Convert = BitConverter.ToInt64;
            ConverterFromBytes<UInt64>.Convert = BitConverter.ToUInt64;
            ConverterFromBytes<float>.Convert = BitConverter.ToSingle;
            ConverterFromBytes<double>.Convert = BitConverter.ToDouble;
            // Decodes from index i to the end of the buffer, so the buffer's length sets the
            // string's length.
            ConverterFromBytes<String>.Convert = (b, i) => System.Text.Encoding.Unicode.GetString(b, i, b.Length - i);
            ConverterFromBytes<DateTime>.Convert = (b, i) => new DateTime(BitConverter.ToInt64(b, i));
            ConverterFromBytes<TimeSpan>.Convert = (b, i) => new TimeSpan(BitConverter.ToInt64(b, i));
            ConverterFromBytes<byte[]>.Convert = (b, i) =>
            {
                // Returns a copy of everything from index i onward.
                byte[] vCopy = new byte[b.Length - i];
                Buffer.BlockCopy(b, i, vCopy, 0, vCopy.Length);
                return vCopy;
            };
        }

        public static string ToString<T>(T value, string strFormat)
        {
            return ConverterToString<T>.Convert(value, strFormat);
        }

        public static bool TryParse<T>(string strValue, out T value)
        {
            return ConverterFromString<T>.Convert(strValue, out value);
        }

        private static class ConverterToBytes<T>
        {
            private static Func<T, byte[]> s_convertFunc;
            public static Func<T, byte[]> Convert
            {
                get
                {
                    return s_convertFunc ?? (s_convertFunc = v =>
                    {
                        // Fallback for other T: allocates Marshal.SizeOf(T) bytes, pins the array
                        // and marshals the value into it, so the bytes follow the marshaled
                        // layout.
                        byte[] vBuffer = new byte[Marshal.SizeOf(typeof(T))];
                        unsafe
                        {
                            fixed (byte* pBuffer = vBuffer)
                            {
                                Marshal.StructureToPtr(v, (IntPtr)pBuffer, false);
                            }
                        }
                        return vBuffer;
                    });
                }
                set { s_convertFunc = value; }
            }
        }

        public static byte[] GetBytes<T>(this T value)
        {
            byte[] vBytes = ConverterToBytes<T>.Convert(value);
            // A null or empty converter result becomes the shared empty array; GetBytes("")
            // returns EmptyByteArray.
            if (vBytes == null || vBytes.Length == 0) { return s_emptyByteArray; }
            return vBytes;
        }

        public static byte[] GetArrayBytes<T>(this IEnumerable<T> values)
        {
            // Concatenates each element's bytes: ints {1, 2} give 8 bytes, and an empty sequence
            // returns the shared empty array.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            foreach (T value in values)
            {
                byte[] vBytes = value.GetBytes();
                ms.Write(vBytes, 0, vBytes.Length);
            }
            if (ms.Length == 0) { return s_emptyByteArray; }
            return ms.ToArray();
        }

        public static byte[] GetBytesFromBoxedType(object objValue)
        {
            // A null value returns null, not the empty array.
            if (objValue == null) { return null; }
            Type type = objValue.GetType();
            if (typeof(System.Collections.Generic.IEnumerable<>).IsAssignableFrom(type)) { throw new NotImplementedException(); }
            // An enum is switched to its underlying type before the generic method is closed, so
            // it is encoded by the converter for that integral type.
            if (type.IsType(typeof(Enum))) { type = Enum.GetUnderlyingType(type); }
            System.Reflection.MethodInfo method;
            // Lookup and insert happen under one lock, so two threads cannot both add the same
            // key; Invoke runs outside the lock.
            lock (s_generatedMethodInfoDictionary_GetBytes)
            {
                if (!s_generatedMethodInfoDictionary_GetBytes.TryGetValue(type, out method))
                {
                    method = s_scalarGetBytesMethodInfo.MakeGenericMethod(type);
                    s_generatedMethodInfoDictionary_GetBytes.Add(type, method);
                }
            }
            return (byte[])method.Invoke(null, new[] { objValue });
        }

        public static object GetBoxedTypeFromBytes(Type objectType, byte[] buffer, UINT_PTR uiOffset = default(UINT_PTR))
        {
            // Returns null for a null buffer or type. This method does no enum mapping.
            if (buffer == null || objectType == null) { return null; }
            if (typeof(System.Collections.Generic.IEnumerable<>).IsAssignableFrom(objectType)) { throw new NotImplementedException(); }
            System.Reflection.MethodInfo method;
            lock (s_fromBytesMethodInfoDictionary)
            {
                if (!s_fromBytesMethodInfoDictionary.TryGetValue(objectType, out method))
                {
                    method = s_scalarFromBytesMethodInfo.MakeGenericMethod(objectType);
                    s_fromBytesMethodInfoDictionary.Add(objectType, method);
                }
            }
            // The offset is passed boxed as UINT_PTR, matching FromBytes's second parameter.
            return method.Invoke(null, new object[] { buffer, uiOffset });
        }

        private static class ConverterFromBytes<T>
        {
            private static Func<byte[], int, T> s_convertFunc;
            public static Func<byte[], int, T> Convert
            {
                get
                {
                    return s_convertFunc ?? (s_convertFunc = (buffer, iStartIndex) =>
                    {
                        unsafe
                        {
                            fixed (byte* pBuffer = buffer)
                            {
                                // The fallback pins the buffer and reads a T laid out at
                                // iStartIndex bytes past its start.
                                return (T)Marshal.PtrToStructure((IntPtr)((UINT_PTR)(void*)pBuffer + (UINT_PTR)iStartIndex), typeof(T));
                            }
                        }
                    });
                }
                set { s_convertFunc = value; }
            }
        }

        public static T FromBytes<T>(this byte[] buffer, UINT_PTR uiStartIndex = default(UINT_PTR))
        {
            // The offset is narrowed to int for the converter delegates.
            return ConverterFromBytes<T>.Convert(buffer, (int)uiStartIndex);
        }

        public static T[] ArrayFromBytes<T>(this byte[] buffer, int iStartIndex = 0, int iCountOfT = -1) where T : struct
        {
            int iSizeOfT = (int)MarshalHelper.SizeOf<T>();
            // With -1 the limit is the buffer's end; otherwise it is iStartIndex plus the count
            // times the size. For a 12-byte buffer of ints read from 0 with -1, the limit is 12
            // and reads happen at 0, 4 and 8, giving 3 items; with count 2 from 4, the limit is 12
            // and reads happen at 4 and 8.
            int iLimit = iStartIndex + (iCountOfT == -1 ? buffer.Length - iStartIndex : iCountOfT * iSizeOfT);
            List<T> vList = new List<T>();
            for (int i = iStartIndex, x = 0; i < iLimit && (iCountOfT == -1 || x < iCountOfT); x++)
            {
                T vThisT = FromBytes<T>(buffer, (UINT_PTR)i);
                vList.Add(vThisT);
                i += iSizeOfT;
            }
            return vList.ToArray();
        }

        public static void Read<T>(this System.IO.MemoryStream stream, out T value) where T : struct
        {
            // Reads SizeOf<T> bytes from the current position, advancing the stream; if fewer
            // bytes remain, the unread tail of vBuffer stays zero and is decoded as zero.
            byte[] vBuffer = new byte[(int)MarshalHelper.SizeOf<T>()];
            stream.Read(vBuffer, 0, vBuffer.Length);
            value = vBuffer.FromBytes<T>();
        }
    }
}
