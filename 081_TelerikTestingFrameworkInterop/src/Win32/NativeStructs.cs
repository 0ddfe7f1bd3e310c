using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
	/// <summary>
	/// SubAuthority is declared with one element only to fix the header layout; real SIDs carry
	/// SubAuthorityCount entries, so read them past the struct through a pointer.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
	public unsafe struct SID
	{
		public byte Revision;
		public byte SubAuthorityCount;
		public SID_IDENTIFIER_AUTHORITY IdentifierAuthority;
		public fixed uint SubAuthority[1];
	}

#pragma warning disable 169
	public struct STGMEDIUM
	{
		public TYMED tymed;
		private UINT_PTR u;
		public IUnknown pUnkForRelease;
	}
#pragma warning restore 169

	/// <summary>
	/// All variants overlay at offset 4 after the 4-byte uType, and uType alone says which one
	/// holds the string.
	/// </summary>
	[StructLayout( LayoutKind.Explicit, CharSet = CharSet.Unicode )]
	public unsafe struct STRRET
	{
		[FieldOffset( 0 )]
		public STRRET_TYPE uType;
		[FieldOffset( 4 )]
		public char* pOleStr;

		[FieldOffset( 4 )]
		public UINT_PTR pStr;
		
		[FieldOffset( 4 )]
		public uint uOffset;

		/// <summary>
		/// The 260-byte buffer makes cStr the largest member, so it sets the struct size.
		/// </summary>
		[FieldOffset( 4 )]
		public fixed sbyte cStr[260];
	}

	// Use the field offset algorithm instead of a real union to iron out the problems.
	// Simple declaring the types as inline fields causes padding, which ruins the union type effect.
	[StructLayout( LayoutKind.Explicit, CharSet = CharSet.Unicode )]
	public struct SWbemRpnConst
	{
		[FieldOffset( 0 )]
		public UINT_PTR m_pszStrVal;
		/// <summary>
		/// Marshalled as a 4-byte Win32 BOOL, so only the low 4 bytes of the union are read for it.
		/// </summary>
		[FieldOffset( 0 ), MarshalAs( UnmanagedType.Bool )]
		public bool m_bBoolVal;
		[FieldOffset( 0 )]
		public int m_lLongVal;
		[FieldOffset( 0 )]
		public uint m_uLongVal;
		[FieldOffset( 0 )]
		public double m_dblVal;
		[FieldOffset( 0 )]
		public long m_lVal64;
		[FieldOffset( 0 )]
		public ulong m_uVal64;
	}
}
