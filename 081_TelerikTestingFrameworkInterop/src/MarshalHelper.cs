/*
 * Computes and caches unmanaged sizes of types and copies unmanaged structures into managed
 * arrays. SizeOf keeps a lock-guarded per-type cache with special rules for Char, DateTime and
 * enums, and PtrToStructureArray uses that size as the stride when walking a contiguous block.
 * ToIntPtrArray extracts the raw handle values from SafeHandles.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Interop.Win32;

namespace Telerik.TestingFramework.Interop
{
    public static class MarshalHelper
    {
        #region SizeOf

        /// <summary>
        /// Guarded by its own lock; each type is computed once and then served from here.
        /// </summary>
        private static Dictionary<Type, UINT_PTR> s_marshalSizeOfCache = new Dictionary<Type, UINT_PTR>();

        public static UINT_PTR SizeOf<T>()
        {
            UINT_PTR retval;
            Type type = typeof(T);
            lock (s_marshalSizeOfCache)
            {
                if (!s_marshalSizeOfCache.TryGetValue(type, out retval))
                {
                    // Marshal.SizeOf reports 1 for Char under default ANSI marshaling, so the
                    // UTF-16 width of 2 is fixed here.
                    if (type == typeof(Char))
                    {
                        retval = (UINT_PTR)2;
                    }
                    else if (type == typeof(DateTime))
                    {
                        // The recursive call takes the same lock on the same thread, which Monitor
                        // allows because it is reentrant.
                        retval = SizeOf<long>();
                    }
                    else if (type.IsType(typeof(Enum)))
                    {
                        // Enums are sized by their underlying type, e.g. an enum over byte gives
                        // 1.
                        retval = (UINT_PTR)Marshal.SizeOf(Enum.GetUnderlyingType(type));
                    }
                    else
                    {
                        retval = (UINT_PTR)Marshal.SizeOf(type);
                    }
                    s_marshalSizeOfCache.Add(type, retval);
                }
            }
            return retval;
        }

        public static UINT_PTR SizeOf<T>(T target)
        {
            // The argument is unused; the size comes from the compile-time type T, not the runtime
            // type of target.
            return SizeOf<T>();
        }

        #endregion

        #region Marshal.PtrToStructureArray

        /// <summary>
        /// Each pointer is read independently, so the structures need not be contiguous in memory.
        /// </summary>
        public static T[] PtrArrayToStructureArray<T>(IList<UINT_PTR> pointers) where T : struct
        {
            T[] retval = new T[pointers.Count];
            for (Int32 iIndex = 0; iIndex < pointers.Count; iIndex++)
            {
                retval[iIndex] = PtrToStructure<T>(pointers[iIndex]);
            }
            return retval;
        }

        public static T PtrToStructure<T>(UINT_PTR pointer) where T : struct
        {
            return (T)Marshal.PtrToStructure((IntPtr)pointer, typeof(T));
        }

        public static T[] PtrToStructureArray<T>(UINT_PTR pointer, Int64 lCount) where T : struct
        {
            // Stride between elements; e.g. size 8 and count 3 read at pointer, pointer + 8 and
            // pointer + 16.
            Int32 iSize = (Int32)SizeOf<T>();
            T[] retval = new T[lCount];
            UINT_PTR iteratedOffset = pointer;
            for (Int64 index = 0; index < lCount; index++)
            {
                retval[index] = PtrToStructure<T>(iteratedOffset);
                iteratedOffset += (UINT_PTR)iSize;
            }
            return retval;
        }

        #endregion

        public static UINT_PTR[] ToIntPtrArray(this SafeHandle[] handles)
        {
            // DangerousGetHandle adds no reference to the SafeHandle, so each value is usable only
            // while its handle stays open.
            return handles.ConvertAll(t => (UINT_PTR)t.DangerousGetHandle());
        }
    }
}
