using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// A static class that expose the nativly exported methods from the NTDLL.dll
    /// </summary>
    public static class NTDLL
    {
        /// <summary>The NtOpenDirectoryObject routine opens an existing object directory object.</summary>
        /// <returns>
        /// <para>Returns an <c>NTSTATUS</c> success or error code.</para>
        /// </returns>
        /// <remarks>
        /// <para>For more information about <c>NtOpenDirectoryObject</c>, see the MSDN page.</para>
        /// </remarks>
        [DllImport("ntdll.dll", CharSet = CharSet.Unicode, SetLastError = false)]
        [Obsolete]
        public static extern NTSTATUS NtOpenDirectoryObject(out HANDLE DirectoryHandle, [In]DirectoryAccessRights DesiredAccess, [In] ref OBJECT_ATTRIBUTES ObjectAttributes);
        /// <summary>The NtQueryDirectoryObject routine returns data about objects in an object directory object.</summary>
        /// <returns>
        /// <para>Returns an <c>NTSTATUS</c> success or error code.</para>
        /// </returns>
        /// <remarks>
        /// <para>For more information about <c>NtQueryDirectoryObject</c>, see the MSDN page.</para>
        /// </remarks>
        [DllImport("ntdll.dll", CharSet = CharSet.Unicode, SetLastError = false)]
        [Obsolete]
        public static extern NTSTATUS NtQueryDirectoryObject([In] HANDLE DirectoryHandle, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] Buffer, [In] uint Length, [In] BOOLEAN ReturnSingleEntry, [In] BOOLEAN RestartScan, [In, Out] ref uint Context, out uint ReturnLength);
        /// <summary>
        /// Retrieves information about the specified process.
        /// </summary>
        /// <param name="ProcessHandle">
        /// <para>A handle to the process for which to retrieve information. The handle must have the <c>PROCESS_QUERY_INFORMATION</c> or <c>PROCESS_QUERY_LIMITED_INFORMATION</c> access right.</para>
        /// </param>
        /// <param name="ProcessInformationClass">
        /// <para>The type of process information to be retrieved. This parameter can be one of the values from the <c>PROCESSINFOCLASS</c> enumeration type.</para>
        /// </param>
        /// <param name="ProcessInformation">
        /// <para>
        /// A pointer to a buffer that the function uses to return the requested process information. The structure and value returned in this buffer
        /// depends upon the process information class specified in <c>ProcessInformationClass</c>.
        /// </para>
        /// </param>
        /// <param name="ProcessInformationLength">
        /// <para>The size of the buffer pointed to by the <c>ProcessInformation</c> parameter.</para>
        /// </param>
        /// <param name="ReturnLength">
        /// <para>The optional address of a variable that receives the size of the requested process information.</para>
        /// </param>
        /// <returns>
        /// <para>Returns an <c>NTSTATUS</c> success or error code.</para>
        /// </returns>
        /// <remarks>
        /// <c>NtQueryInformationProcess</c> may be altered or unavailable in future versions of Windows. Talk to your NT technology consultant to learn about
        /// alternatives.
        /// </remarks>
        /// <seealso cref="PROCESS_BASIC_INFORMATION" />
        /// <seealso cref="PROCESSINFOCLASS" />
        /// <seealso cref="NTStatus.STATUS_BUFFER_OVERFLOW" />
        /// <seealso cref="NTStatus.STATUS_BUFFER_TOO_SMALL" />
        /// <seealso cref="NTStatus.STATUS_INFO_LENGTH_MISMATCH" />
        /// <seealso cref="NTStatus.STATUS_INVALID_INFO_CLASS" />
        /// <seealso cref="NTStatus.STATUS_INVALID_PARAMETER" />
        /// <seealso cref="NTStatus.STATUS_INVALID_PARAMETER_1" />
        /// <seealso cref="NTStatus.STATUS_INVALID_PARAMETER_2" />
        /// <seealso cref="NTStatus.STATUS_INVALID_PARAMETER_3" />
        /// <seealso cref="NTStatus.STATUS_INVALID_PARAMETER_5" />
        /// <seealso cref="NTStatus.STATUS_PROCESS_IS_TERMINATING" />
        /// <seealso cref="NTStatus.STATUS_SUCCESS" />
        /// <seealso cref="NTStatus.STATUS_UNSUCCESSFUL" />
        [DllImport("ntdll.dll", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern NTSTATUS NtQueryInformationProcess([In] HANDLE ProcessHandle, [In] PROCESSINFOCLASS ProcessInformationClass, [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] byte[] ProcessInformation, [In] int ProcessInformationLength, out int ReturnLength);
        /// <summary>
        /// Retrieves various kinds of object information.
        /// </summary>
        /// <param name="Handle">An open handle to the object on which to retrieve information.</param>
        /// <param name="ObjectInformationClass">
        /// <para>
        /// A member of the <c>OBJECT_INFORMATION_CLASS</c> enumeration that indicates the kind of object information to be retrieved.
        /// </para>
        /// </param>
        /// <param name="ObjectInformation">
        /// <para>
        /// Pointer to a buffer where the requested information is to be returned. Which structure is returned depends on the value of
        /// <c>ObjectInformationClass</c>.
        /// </para>
        /// </param>
        /// <param name="ObjectInformationLength">
        /// <para>Specifies the length, in bytes, of the buffer pointed to by the <c>ObjectInformation</c> parameter.</para>
        /// </param>
        /// <param name="ReturnLength">
        /// <para>An optional pointer to a location where the function writes the actual size of the information requested.</para>
        /// </param>
        /// <returns>
        /// <para>Returns an <c>NTSTATUS</c> success or error code.</para>
        /// </returns>
        /// <remarks>
        /// <para>
        /// <c>NtQueryObject</c> can only return information about objects whose names are visible in the object manager's namespace - that is, objects in the
        /// Windows object namespace. The name of an object might not be visible in the object manager namespace, even if the caller has an open handle to the
        /// object. The object type might not support this function.
        /// </para>
        /// <para>
        /// Regardless of the kind of information requested, <c>NtQueryObject</c> always returns information about the handle. The structure returned starts
        /// with a <c>PUBLIC_OBJECT_TYPE_INFORMATION</c> structure, followed by object information.
        /// </para>
        /// <para>
        /// If the <c>ObjectInformationLength</c> parameter is zero, <c>NtQueryObject</c> returns status code <c>STATUS_INFO_LENGTH_MISMATCH</c>, and the
        /// optional <c>ReturnLength</c> parameter indicates the minimum required length of the buffer that <c>ObjectInformation</c> points to. The value
        /// returned may not be the exact length required (in other words, it is an overestimate), so it is not safe to obtain the required buffer size this way
        /// and then call the function again with the buffer of the specified size. Instead, use the value returned as a guide, increasing it if the return
        /// status of <c>STATUS_INFO_LENGTH_MISMATCH</c> is received until the call succeeds or error codes other than
        /// <c>STATUS_INFO_LENGTH_MISMATCH</c> are returned.
        /// </para>
        /// <para>For more information about <c>NtQueryObject</c>, see the MSDN page.</para>
        /// </remarks>
        /// <seealso cref="OBJECT_INFORMATION_CLASS" />
        /// <seealso cref="NTStatus.STATUS_BUFFER_OVERFLOW" />
        /// <seealso cref="NTStatus.STATUS_BUFFER_TOO_SMALL" />
        /// <seealso cref="NTStatus.STATUS_INFO_LENGTH_MISMATCH" />
        /// <seealso cref="NTStatus.STATUS_INVALID_HANDLE" />
        /// <seealso cref="NTStatus.STATUS_INVALID_INFO_CLASS" />
        /// <seealso cref="NTStatus.STATUS_PROCESS_IS_TERMINATING" />
        /// <seealso cref="NTStatus.STATUS_SUCCESS" />
        /// <seealso cref="NTStatus.STATUS_UNSUCCESSFUL" />
        [DllImport("ntdll.dll", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern NTSTATUS NtQueryObject([In] HANDLE Handle, [In] OBJECT_INFORMATION_CLASS ObjectInformationClass, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] byte[] ObjectInformation, [In] uint ObjectInformationLength, out uint ReturnLength);
        /// <see cref="NtQueryObject(HANDLE, OBJECT_INFORMATION_CLASS, byte[], uint, out uint)"/>
        [DllImport("ntdll.dll", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern NTSTATUS NtQueryObject(HANDLE Handle, OBJECT_INFORMATION_CLASS ObjectInformationClass, ref OBJECT_NAME_INFORMATION ObjectInformation, uint ObjectInformationLength, out uint ReturnLength);
        /// <see cref="NtQueryObject(HANDLE, OBJECT_INFORMATION_CLASS, byte[], uint, out uint)"/>
        [DllImport("ntdll.dll", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern NTSTATUS NtQueryObject(HANDLE Handle, OBJECT_INFORMATION_CLASS ObjectInformationClass, ref PUBLIC_OBJECT_TYPE_INFORMATION ObjectInformation, uint ObjectInformationLength, out uint ReturnLength);
        /// <see cref="NtQueryObject(HANDLE, OBJECT_INFORMATION_CLASS, byte[], uint, out uint)"/>
        [DllImport("ntdll.dll", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern NTSTATUS NtQueryObject(HANDLE Handle, OBJECT_INFORMATION_CLASS ObjectInformationClass, ref PUBLIC_OBJECT_BASIC_INFORMATION ObjectInformation, uint ObjectInformationLength, out uint ReturnLength);
        /// <summary>The RtlFreeUnicodeString routine deallocates a buffer created by RtlAnsiStringToUnicodeString or RtlUpcaseUnicodeString.</summary>
        [DllImport("ntdll.dll", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern void RtlFreeUnicodeString(ref UNICODE_STRING UnicodeString);
        /// <summary>
        /// The RtlInitUnicodeString routine initializes a counted Unicode string. The counted string can be one of the following: A counted pointer to a
        /// wide-character string that is not necessarily zero-terminated. A zero-terminated wide-character string.
        /// </summary>
        [DllImport("ntdll.dll", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern void RtlInitUnicodeString(ref UNICODE_STRING DestinationString, [MarshalAs(UnmanagedType.LPWStr)] string SourceString);
        /// <summary>The <c>RtlIpv4AddressToStringEx</c> function converts an IPv4 network address into a text string.</summary>
        /// <param name="Address">
        /// <para>
        /// Type: <c>const IN_ADDR*</c> [in, ref] A pointer to an IPv4 network address. The IPv4 network address must be expressed in network byte order.
        /// </para>
        /// </param>
        /// <param name="Port">
        /// <para>
        /// Type: <c>USHORT</c> [in] IP port number, or zero if no port number is to be included in the resulting text string. The port number must be
        /// expressed in the byte order returned by the <c>ntohs</c> function.
        /// </para>
        /// </param>
        /// <param name="AddressString">
        /// <para>
        /// Type: <c>PWSTR</c> [out] A pointer to a buffer to receive the resulting text string. For the recommended buffer size, use the
        /// <c>RTL_IPV4_STRING_LEN</c> macro.
        /// </para>
        /// </param>
        /// <param name="AddressStringLength">
        /// <para>
        /// Type: <c>PULONG</c> [in, out] A pointer to the length of the buffer to receive the resulting text string. On output, the variable is set to the
        /// length of the resulting text string, in wide characters, including the terminating L'\0' character.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Type: <c>NTSTATUS</c> Returns <c>STATUS_SUCCESS</c> if the conversion succeeds. If the function succeeds, the <c>AddressStringLength</c> parameter
        /// receives the actual length of the text string. If the buffer is too small or is a null pointer, this function fails and receives
        /// <c>STATUS_INVALID_PARAMETER</c>. This macro return value is declared in Ntdef.h.
        /// </para>
        /// </returns>
        [DllImport("ntdll.dll", EntryPoint = "RtlIpv4AddressToStringExW", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern NTSTATUS RtlIpv4AddressToStringEx([In] ref IN_ADDR Address, [In] ushort Port, [Out] StringBuilder AddressString, [In, Out] ref uint AddressStringLength);
        /// <summary>The <c>RtlIpv4StringToAddressEx</c> routine performs the following actions: Converts an IPv4 network address string into a network address.</summary>
        /// <param name="AddressString">
        /// <para>Type: <c>PCWSTR</c> [in] A pointer to an IPv4 network address string.</para>
        /// </param>
        /// <param name="Strict">
        /// <para>
        /// Type: <c>BOOLEAN</c> [in] If <c>True</c>, the <c>AddressString</c> must contain a valid port number. If False, the <c>AddressString</c> might or
        /// might not include a port number.
        /// </para>
        /// </param>
        /// <param name="Address">
        /// <para>Type: <c>IN_ADDR*</c> [out, ref] A pointer to a buffer that receives the IPv4 network address. The address is in network byte order.</para>
        /// </param>
        /// <param name="Port">
        /// <para>
        /// Type: <c>USHORT*</c> [out, ref] A pointer to a variable that receives the optional IP port number. If the port number is absent in
        /// <c>AddressString</c>, <c>Port</c> is set to zero. The port number is in the byte order returned by the <c>ntohs</c> function.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Type: <c>NTSTATUS</c> Returns <c>STATUS_SUCCESS</c> if the address and port obtained from the address string are valid. If the function succeeds,
        /// <c>Address</c> and <c>Port</c> contain the address and port number. Otherwise, the function sets <c>Address</c> to 0.0.0.0 and sets <c>Port</c> to
        /// zero.
        /// </para>
        /// <para>
        /// If the <c>AddressString</c> is null or cannot be converted to an IPv4 address, the function sets <c>Address</c> to 0.0.0.0 and sets <c>Port</c>
        /// to zero.
        /// </para>
        /// </returns>
        [DllImport("ntdll.dll", EntryPoint = "RtlIpv4StringToAddressExW", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern NTSTATUS RtlIpv4StringToAddressEx([In, MarshalAs(UnmanagedType.LPWStr)] string AddressString, [In, MarshalAs(UnmanagedType.Bool)] bool Strict, out IN_ADDR Address, out ushort Port);
        /// <summary>The <c>RtlIpv6AddressToStringEx</c> function converts an IPv6 network address into a text string.</summary>
        /// <param name="Address">
        /// <para>
        /// Type: <c>const IN6_ADDR*</c> [in] A pointer to an IPv6 network address. The IPv6 network address must be expressed in network byte order.
        /// </para>
        /// </param>
        /// <param name="ScopeId">
        /// <para>
        /// Type: <c>ULONG</c> [in] An optional IPv6 scope identifier, or zero if the scope identifier is not to be included in the resulting text string.
        /// </para>
        /// </param>
        /// <param name="Port">
        /// <para>
        /// Type: <c>USHORT</c> [in] An optional IP port number, or zero if no port number is to be included in the resulting text string. The port number
        /// must be expressed in the byte order returned by the <c>ntohs</c> function.
        /// </para>
        /// </param>
        /// <param name="AddressString">
        /// <para>
        /// Type: <c>PWSTR</c> [out] A pointer to a buffer to receive the resulting text string. For the recommended buffer size, use the
        /// <c>RTL_IPV6_STRING_LEN</c> macro.
        /// </para>
        /// </param>
        /// <param name="AddressStringLength">
        /// <para>
        /// Type: <c>PULONG</c> [in, out] A pointer to the length of the buffer to receive the resulting text string. On output, the variable is set to the
        /// length of the resulting text string, in wide characters, including the terminating L'\0' character.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Type: <c>NTSTATUS</c> Returns <c>STATUS_SUCCESS</c> if the conversion succeeds. If the function succeeds, the <c>AddressStringLength</c> parameter
        /// receives the actual length of the text string. If the buffer is too small or is a null pointer, this function fails and receives
        /// <c>STATUS_INVALID_PARAMETER</c>. This macro return value is declared in Ntdef.h.
        /// </para>
        /// </returns>
        [DllImport("ntdll.dll", EntryPoint = "RtlIpv6AddressToStringExW", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern NTSTATUS RtlIpv6AddressToStringEx([In] ref IN6_ADDR Address, [In] uint ScopeId, [In] ushort Port, [Out] StringBuilder AddressString, [In, Out] ref uint AddressStringLength);
        /// <summary>The <c>RtlIpv6StringToAddressEx</c> routine performs the following actions: Converts an IPv6 network address string into a network address.</summary>
        /// <param name="AddressString">
        /// <para>Type: <c>PCWSTR</c> [in] A pointer to an IPv6 network address string.</para>
        /// </param>
        /// <param name="Address">
        /// <para>Type: <c>IN6_ADDR*</c> [out] A pointer to a buffer that receives the IPv6 network address. The address is in network byte order.</para>
        /// </param>
        /// <param name="ScopeId">
        /// <para>Type: <c>ULONG*</c> [out] A pointer to a variable that receives the optional IPv6 scope ID. If absent, <c>ScopeId</c> is set to zero.</para>
        /// </param>
        /// <param name="Port">
        /// <para>
        /// Type: <c>USHORT*</c> [out] A pointer to a variable that receives the optional IP port number. If the port number is absent in
        /// <c>AddressString</c>, <c>Port</c> is set to zero. The port number is in the byte order returned by the <c>ntohs</c> function.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Type: <c>NTSTATUS</c> Returns <c>STATUS_SUCCESS</c> if the address and port obtained from the address string are valid. If the function succeeds,
        /// <c>Address</c>, <c>ScopeId</c>, and <c>Port</c> contain the address, scope ID, and port number. Otherwise, the function sets <c>Address</c> to
        /// 0:0:0:0:0:0:0:0and sets <c>ScopeId</c> and <c>Port</c> to zero.
        /// </para>
        /// <para>
        /// If the <c>AddressString</c> is null or cannot be converted to an IPv6 address, the function sets <c>Address</c> to 0:0:0:0:0:0:0:0sets
        /// <c>ScopeId</c> to zero and sets <c>Port</c> to zero.
        /// </para>
        /// </returns>
        [DllImport("ntdll.dll", EntryPoint = "RtlIpv6StringToAddressExW", CharSet = CharSet.Unicode, SetLastError = false)]
        public static extern NTSTATUS RtlIpv6StringToAddressEx([In] string AddressString, out IN6_ADDR Address, out uint ScopeId, out ushort Port);

        /// <summary>
        /// An overload that performs the extra steps needed to allocate the structure and fill it with the information that the native method fills it with
        /// </summary>
        /// <param name="ProcessHandle">
        /// <para>A handle to the process for which to retrieve information. The handle must have the <c>PROCESS_QUERY_INFORMATION</c> or <c>PROCESS_QUERY_LIMITED_INFORMATION</c> access right.</para>
        /// </param>
        /// <param name="ProcessInformation">
        /// <para>An instance of a <see cref="PROCESS_BASIC_INFORMATION" /> structure that holds the basic process information.</para>
        /// </param>
        public static void NtQueryInformationProcess(HANDLE ProcessHandle, out PROCESS_BASIC_INFORMATION ProcessInformation)
        {
            // The out parameter must be assigned before it is read. The default instance also
            // serves only as the template that GetBytes turns into a correctly sized buffer.
            ProcessInformation = new PROCESS_BASIC_INFORMATION();
            int returnLength;
            // The buffer is sized from the serialized structure, and its Length is passed as
            // ProcessInformationLength. The size the native side is told about therefore always
            // matches the array the marshaller pins. If the structure layout and its byte form
            // ever differ in size from what ProcessBasicInformation returns, the call reports a
            // length error instead of writing past the array.
            byte[] bytes = UniversalConverter.GetBytes(ProcessInformation);
            // The returned status goes to TryThrowNtException with an empty message, so any
            // failure is dealt with there before the buffer is read back. If that call throws, the
            // caller's ProcessInformation keeps the default structure assigned at the top, because
            // an out parameter writes straight into the caller's variable.
            NTDLL.NtQueryInformationProcess(ProcessHandle, PROCESSINFOCLASS.ProcessBasicInformation, bytes, bytes.Length, out returnLength).TryThrowNtException("");
            // The byte[] parameter is declared In, Out, so the data the native call writes is
            // copied back into this same array. Converting it here replaces the placeholder
            // structure with the queried values.
            ProcessInformation = UniversalConverter.FromBytes<PROCESS_BASIC_INFORMATION>(bytes);
        }

        /// <summary>
        /// An overload that performs the extra steps needed to allocate the structure and fill it with the information that the native method fills it with
        /// </summary>
        /// <param name="ProcessHandle">
        /// <para>A handle to the process for which to retrieve information. The handle must have the <c>PROCESS_QUERY_INFORMATION</c> or <c>PROCESS_QUERY_LIMITED_INFORMATION</c> access right.</para>
        /// </param>
        /// <param name="ProcessInformation">
        /// <para>An instance of a <see cref="PROCESS_BASIC_INFORMATION" /> structure that holds the basic process information.</para>
        /// </param>
        public static void NtQueryInformationProcessIgnoredStatus(HANDLE ProcessHandle, out PROCESS_BASIC_INFORMATION ProcessInformation)
        {
            ProcessInformation = new PROCESS_BASIC_INFORMATION();
            int returnLength;
            // Same sizing rule as the throwing overload: the array length handed to the native
            // call is the one GetBytes produced for the structure.
            byte[] bytes = UniversalConverter.GetBytes(ProcessInformation);
            // Unlike NtQueryInformationProcess, the status here is dropped. On a failing call the
            // result still comes from the buffer, which then holds whatever GetBytes put in it
            // (the serialized default structure) plus any bytes the native call did write. Callers
            // cannot tell success from failure.
            NTDLL.NtQueryInformationProcess(ProcessHandle, PROCESSINFOCLASS.ProcessBasicInformation, bytes, bytes.Length, out returnLength);
            // The values are taken from the buffer whether or not the query succeeded.
            ProcessInformation = UniversalConverter.FromBytes<PROCESS_BASIC_INFORMATION>(bytes);
        }
    }
}
