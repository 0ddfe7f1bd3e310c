namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// Values run from 0 to 3 in order of growing power; the order matters because levels are
    /// compared.
    /// </summary>
    public enum SECURITY_IMPERSONATION_LEVEL
    {
        /// <summary>The server process cannot obtain identification information about the client, and it cannot impersonate the client.</summary>
        SecurityAnonymous,
        /// <summary>The server process can obtain information about the client, such as security identifiers and privileges, but it cannot impersonate the client. This is useful for servers that export their own objects, for example, database products that export tables and views. Using the retrieved client-security information, the server can make access-validation decisions without being able to use other services that are using the client's security context.</summary>
        SecurityIdentification,
        /// <summary>The server process can impersonate the client's security context on its local system. The server cannot impersonate the client on remote systems.</summary>
        SecurityImpersonation,
        /// <summary>The server process can impersonate the client's security context on remote systems. NOTE: Windows NT: This impersonation level is not supported.</summary>
        SecurityDelegation
    }
}
