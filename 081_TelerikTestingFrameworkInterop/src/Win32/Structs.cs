/*
 * Defines managed mirrors of native JET structures and callbacks for P/Invoke. The structs use the
 * default sequential layout, so the marshaler lays fields out in declaration order; the order and
 * width of every field must match the native definition. Native pointers and counts are typed
 * UINT_PTR or INT_PTR, so their size follows the process bitness. Many structs begin with a
 * cbStruct size field. Strings marshal as ANSI unless a struct states Unicode. The two delegates
 * become native function pointers, and JET_RSTINFO carries one as its pfnStatus field.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
#pragma warning disable 1591	// Allow public missing XML comments

    /// <summary>
    /// An opaque pointer-sized handle. Its one private field makes the struct exactly one pointer
    /// wide, and it can only be copied, not inspected. Declaring it needs unsafe code enabled.
    /// </summary>
    public struct JET_HANDLE
    {
        private unsafe void* _handle;
    }

    public struct JET_LOGINFO
    {
        public UInt32 cbSize;
        public UInt32 ulGenLow;
        public UInt32 ulGenHigh;

        /// <summary>
        /// ByValTStr with SizeConst = 4 places an inline 4-character buffer in the struct. The
        /// marshaler reserves the last slot for a terminator, so at most 3 characters of szBaseName
        /// survive.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string szBaseName;
    }

    /// <summary>
    /// Used "raw" for marshaling PInvokes. Use <seealso cref="JET_INSTANCE_INFO.Managed" /> outside.
    /// </summary>
    public static class JET_INSTANCE_INFO
    {
        /// <summary>
        /// The shape passed across the native boundary. cDatabases is pointer-sized here but int in
        /// Managed. The three database fields are raw addresses whose contents are not marshaled
        /// automatically.
        /// </summary>
        [DebuggerDisplay("{szInstanceName} {cDatabases} database(s)")]
        public struct Raw
        {
            public JET_INSTANCE hInstanceId;
            /// <summary>
            /// LPStr makes the marshaler convert a native ANSI character pointer into a managed
            /// string.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string szInstanceName;
            public UINT_PTR cDatabases;
            public UINT_PTR szDatabaseFileName;
            public UINT_PTR szDatabaseDisplayName;
            public UINT_PTR szDatabaseSLVFileName;
        }

        /// <summary>
        /// The converted form: one string array per raw address field, each sized by cDatabases. It
        /// is never passed to native code directly.
        /// </summary>
        [DebuggerDisplay("{szInstanceName} {cDatabases} database(s)")]
        public struct Managed
        {
            public JET_INSTANCE hInstanceId;
            public string szInstanceName;
            public int cDatabases;
            public string[] szDatabaseFileName;
            public string[] szDatabaseDisplayName;
            public string[] szDatabaseSLVFileName;
        }
    }

    public struct JET_INDEXLIST
    {
        public UInt32 cbStruct;
        public JET_TABLEID tableid;
        public UInt32 cRecord;
        public JET_COLUMNID columnidindexname;
        public JET_COLUMNID columnidgrbitIndex;
        public JET_COLUMNID columnidcKey;
        public JET_COLUMNID columnidcEntry;
        public JET_COLUMNID columnidcPage;
        public JET_COLUMNID columnidcColumn;
        public JET_COLUMNID columnidiColumn;
        public JET_COLUMNID columnidcolumnid;
        public JET_COLUMNID columnidcoltyp;
        public JET_COLUMNID columnidCountry;
        public JET_COLUMNID columnidLangid;
        public JET_COLUMNID columnidCp;
        public JET_COLUMNID columnidCollate;
        public JET_COLUMNID columnidgrbitColumn;
        public JET_COLUMNID columnidcolumnname;
        public JET_COLUMNID columnidLCMapFlags;
    }

    public struct JET_INDEXRANGE
    {
        public UInt32 cbStruct;
        public JET_TABLEID tableid;
        public JET_GRBIT grbit;
    }

    /// <summary>
    /// Only cbStruct is public. The three private placeholders reserve one pointer plus two 32-bit
    /// words as opaque bytes, which keeps the struct at the native size.
    /// </summary>
    public struct JET_INDEXID
    {
        public uint cbStruct;
        private UINT_PTR rgbIndexId_placeholder1;
        private uint rgbIndexId_placeholder2;
        private uint rgbIndexId_placeholder3;
    }

    public struct JET_INDEXCREATE
    {
        public UInt32 cbStruct;

        [MarshalAs(UnmanagedType.LPStr)]
        public string szIndexName;

        [MarshalAs(UnmanagedType.LPStr)]
        public string szKey;

        public UInt32 cbKey;

        public JET_GRBIT grbit;

        public UInt32 ulDensity;

        /// <summary>
        /// Both fields start at offset 0 and overlap, so writing one overwrites the other. The
        /// union is as large as its larger member, which is the pointer on 64-bit.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct union1  // lcid/pidxunicode
        {
            [FieldOffset(0)]
            public LCID lcid;

            [FieldOffset(0)]
            public UINT_PTR pidxunicode;
        }

        /// <summary>
        /// cbVarSegMac (4 bytes) and ptuplelimits (pointer-sized) share offset 0. On 64-bit,
        /// writing cbVarSegMac leaves the upper 4 bytes as they were.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct union2  // cbVarSegMac/ptuplelimits
        {
            [FieldOffset(0)]
            public UInt32 cbVarSegMac;

            [FieldOffset(0)]
            public UINT_PTR ptuplelimits;
        }

        public union1 _union1;
        public union2 _union2;

        public UINT_PTR rgconditionalcolumn;
        public UInt32 cConditionalColumn;
        public JET_ERR err;
    }

    public struct JET_RECORDLIST
    {
        public UInt32 cbStruct;
        public JET_TABLEID tableid;
        public UInt32 cRecord;
        public JET_COLUMNID columnidBookmark;
    }

    public struct JET_SETCOLUMN
    {
        public JET_COLUMNID columnid;
        /// <summary>
        /// pvData and cbData describe a caller-owned buffer by address and length. The struct does
        /// not own that memory.
        /// </summary>
        public UINT_PTR pvData;
        public UInt32 cbData;
        public JET_GRBIT grbit;
        public UInt32 ibLongValue;
        public UInt32 itagSequence;
        public JET_ERR err;
    }

    /// <summary>
    /// The debugger line shows err together with cbData and cbActual, so the buffer size and the
    /// reported size can be compared at a glance.
    /// </summary>
    [DebuggerDisplay("({err}) cbData = {cbData}, cbActual = {cbActual}")]
    public struct JET_RETRIEVECOLUMN
    {
        public JET_COLUMNID columnid;
        public UINT_PTR pvData;
        public UInt32 cbData;
        public UInt32 cbActual;
        public JET_GRBIT grbit;
        public UInt32 ibLongValue;
        public UInt32 itagSequence;
        public JET_COLUMNID columnidNextTagged;
        public JET_ERR err;
    }

    public struct JET_THREADSTATS
    {
        public UInt32 cbStruct;
        public uint cPageReferenced;
        public uint cPageRead;
        public uint cPagePreread;
        public uint cPageDirtied;
        public uint cPageRedirtied;
        public uint cLogRecord;
        public uint cbLogRecord;
    }

    public struct JET_RSTMAP
    {
        [MarshalAs(UnmanagedType.LPStr)]
        public string szDatabaseName;

        [MarshalAs(UnmanagedType.LPStr)]
        public string szNewDatabaseName;
    }

    public struct JET_RSTINFO
    {
        public uint cbStruct;

        /// <summary>
        /// A native address paired with the count in crstmap.
        /// </summary>
        public UINT_PTR rgrstmap;

        /// <summary>
        /// A 32-bit count matching the native long; changing the width would
        /// move every field after it.
        /// </summary>
        public Int32 crstmap;

        public JET_LGPOS lgposStop;

        public JET_LOGTIME logtimeStop;

        /// <summary>
        /// The marshaler turns this delegate into a function pointer. The delegate instance must
        /// stay referenced on the managed side for as long as native code may call it, or the
        /// garbage collector can reclaim it.
        /// </summary>
        public JET_PFNSTATUS   pfnStatus;

    }

    /// <returns> Should return an allocated block of byte of cb bytes in size</returns>
    [UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet=CharSet.Unicode)]
    public delegate UINT_PTR JET_PFNREALLOC(
        [In] UINT_PTR pvContext,
        [In] UINT_PTR pv,    // Memory block to reallocate
        [In] UInt32 cb      // Size of the memory block to allocate 

     );

    /// <summary>
    /// The callback receives the operation (JET_SNP), the phase (JET_SNT) and a JET_SNPROG by
    /// reference. For example, cunitDone 25 and cunitTotal 100 give 25% progress.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet=CharSet.Unicode)]
    public delegate JET_ERR JET_PFNSTATUS(
        [In] JET_SESID sesid,
        [In] JET_SNP   snp,
        [In] JET_SNT   snt,
        [In] ref JET_SNPROG pv
     );
        


    /// <summary>
    /// Two 16-bit fields followed by one 32-bit field make 8 bytes with no padding.
    /// </summary>
    public struct JET_LGPOS
    {
        public ushort ib;
        public ushort isec;
        public Int32  lGeneration;
    }

    public struct JET_SIGNATURE
    {
        public UInt32 ulRandom;
        public JET_LOGTIME logtimeCreate;
        /// <summary>
        /// A 16-character inline buffer, so at most 15 characters of the computer name survive
        /// marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szComputerName;
    }

    public struct JET_OBJECTINFO
    {
        public uint cbStruct;
        public JET_OBJTYP objtyp;
        /// <summary>
        /// These private doubles are kept only to hold their slots. Removing them would shift
        /// grbit, flags, cRecord and cPage to the wrong offsets.
        /// </summary>
        [Obsolete]
        private double dtCreate;
        [Obsolete]
        private double dtUpdate;
        public JET_GRBIT grbit;
        public JET_GRBIT flags;
        public UInt32 cRecord;
        public UInt32 cPage;
    }

    public struct JET_SPACEHINTS
    {
        public UInt32 cbStruct;
        public UInt32 ulInitialDensity;
        public UInt32 cbInitial;
        public JET_GRBIT grbit;
        public UInt32 ulMaintDensity;
        public UInt32 ulGrowth;
        public UInt32 cbMinExtent;
        public UInt32 cbMaxExtent;
    }

    public struct JET_TABLECREATE
    {
        public UInt32 cbStruct;
        /// <summary>
        /// These two string fields are private and nothing in the struct assigns them.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        private string szTableName;
        [MarshalAs(UnmanagedType.LPStr)]
        private string szTemplateTableName;
        public UInt32 ulPages;
        public UInt32 ulDensity;
        public UINT_PTR rgcolumncreate;
        public UInt32 cColumns;
        public UINT_PTR rgindexcreate;
        public UInt32 cIndexes;
        public JET_GRBIT grbit;
        public JET_TABLEID tableid;
        public UInt32 cCreated;
    }

    public struct JET_TABLECREATE2
    {
        public UInt32 cbStruct;

        [MarshalAs(UnmanagedType.LPStr)]
        public string szTableName;

        [MarshalAs(UnmanagedType.LPStr)]
        public string szTemplateTableName;

        public UInt32 ulPages;

        public UInt32 ulDensity;

        public UINT_PTR rgcolumncreate;

        public UInt32 cColumns;

        public UINT_PTR rgindexcreate;

        public UInt32 cIndexes;

        [MarshalAs(UnmanagedType.LPStr)]
        public string szCallback;

        public JET_CBTYP cbtyp;

        public JET_GRBIT grbit;

        public JET_TABLEID tableid;

        public UInt32 cCreated;

    }

    /// <summary>
    /// Unlike JET_TABLECREATE2, this version marshals its strings as UTF-16 (LPWStr). It also
    /// inserts two space-hint pointers and cbSeparateLV before tableid, so the two versions cannot
    /// be swapped.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct JET_TABLECREATE3
    {
        public UInt32 cbStruct;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string szTableName;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string szTemplateTableName;

        public UInt32 ulPages;

        public UInt32 ulDensity;

        public UINT_PTR rgcolumncreate;

        public UInt32 cColumns;

        public UINT_PTR rgindexcreate;

        public UInt32 cIndexes;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string szCallback;

        public JET_CBTYP cbtyp;

        public JET_GRBIT grbit;


        public UINT_PTR pSeqSpacehints;
        public UINT_PTR pLVSpacehints;
        public uint cbSeparateLV;

        public JET_TABLEID tableid;

        public UInt32 cCreated;
    }

    public struct JET_UNICODEINDEX
    {
        public UInt32 lcid;
        public LocaleMappingFlags dwMapFlags;
    }

    [SuppressMessage(
        "StyleCop.CSharp.MaintainabilityRules",
        "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Wrapping all those JET_TUPLELIMITS busines up into one static class is just icky.")]
    public struct JET_TUPLELIMITS
    {
        public uint chLengthMin;
        public uint chLengthMax;
        public uint chToIndexMax;
        public uint cchIncrement;
        public uint ichStart;
    }

    public struct JET_OPENTEMPORARYTABLE
    {
        public UInt32 cbStruct;
        public UINT_PTR prgcolumndef;
        public UInt32 ccolumn;
        public UINT_PTR pidxunicode;
        public JET_GRBIT grbit;
        public UINT_PTR prgcolumnid;
        public UInt32 cbKeyMost;
        public UInt32 cbVarSegMac;
        public JET_TABLEID tableid;
    }

    public struct JET_SNPROG
    {
        public UInt32 cbStruct;
        public UInt32 cunitDone;
        public UInt32 cunitTotal;

    }

    /// <summary>
    /// Every field is a 64-bit ulong on all platforms, and there is no cbStruct field.
    /// </summary>
    public struct JET_RECSIZE
    {
        public ulong cbData;
        public ulong cbLongValueData;
        public ulong cbOverhead;
        public ulong cbLongValueOverhead;
        public ulong cNonTaggedColumns;
        public ulong cTaggedColumns;
        public ulong cLongValues;
        public ulong cMultiValues;
    }

    public struct JET_RECPOS
    {
        public uint cbStruct;
        public uint centriesLT;
        public uint centriesInRange;
        public uint centriesTotal;
    }

    public struct JET_RETINFO
    {
        public uint cbStruct;
        public uint ibLongValue;
        public uint itagSequence;
        public JET_COLUMNID columnidNextTagged;
    }

    public struct JET_SETINFO
    {
        public uint cbStruct;
        public uint ibLongValue;
        public uint itagSequence;
    }

    public struct JET_SETSYSPARAM
    {
        public uint paramid;
        /// <summary>
        /// INT_PTR is signed and pointer-sized, so lParam is 4 bytes in a 32-bit process and 8 in a
        /// 64-bit one.
        /// </summary>
        public INT_PTR lParam;
        [MarshalAs(UnmanagedType.LPStr)]
        public string sz;
        public JET_ERR err;
    }

#pragma warning restore 1591
}
