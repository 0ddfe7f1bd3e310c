/*
 * Declares the contracts the extension package depends on, along with local COM interop
 * definitions for shell and project-system types. The package implementation is disposable and
 * persists solution options through the shell interface it extends. It is initialized with shell
 * and menu command services, resolves assemblies on request, and starts and stops a debug window
 * service host.
 */
using Microsoft.VisualStudio.Shell;
using VSLangProj;
using Microsoft.VisualStudio.Shell.Interop;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using EnvDTE80;
using EnvDTE;
using Microsoft.VisualStudio.Threading;

// Ignore obsolete message.
#pragma warning disable 618

namespace Telerik.JustMock.VS.Async
{
	/// <summary>
	/// The class constraint limits InterfaceT to reference types, so Impl can be null.
	/// </summary>
	public interface IInterfaceContainer<InterfaceT> where InterfaceT : class
	{
		InterfaceT Impl { get; }
	}

    public interface IJustMockPackageImplementation : System.IDisposable,
                                                      Microsoft.VisualStudio.Shell.Interop.IVsPersistSolutionOpts
    {
		void Initialize(IVsShell shellService, System.ComponentModel.Design.IMenuCommandService menuCommandService);
        System.Reflection.Assembly ResolveAssembly(System.Reflection.AssemblyName requiredAssemblyName);

        // DebugWindow methods and properties
        bool IsDebugging { get; }
        bool IsDebugWindowEnabled { set; get; }
        /// <summary>
        /// Start and stop form a pair for the debug window service host, separate from the
        /// IsDebugWindowEnabled flag.
        /// </summary>
        void StartDebugWindowServiceHost();
        void StopDebugWindowServiceHost();
    }
}

namespace Microsoft.VisualStudio.Shell.Interop
{
    /// <summary>
    /// TypeIdentifier with the GUID makes the runtime treat this interface as equivalent to the
    /// shell type of the same GUID. Because it is IUnknown based, the method order below must match
    /// that type's vtable.
    /// </summary>
    [Guid("6ACFF38A-0D6C-4792-B9D2-9469D60A2AD7")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    public interface IVsSolutionLoadEvents
    {
        /// <summary>
        /// PreserveSig makes each method return the raw HRESULT as an int instead of throwing on
        /// failure codes.
        /// </summary>
        [PreserveSig]
        int OnBeforeOpenSolution([In][MarshalAs(UnmanagedType.LPWStr)] string pszSolutionFilename);
        [PreserveSig]
        int OnBeforeBackgroundSolutionLoadBegins();
        [PreserveSig]
        int OnQueryBackgroundLoadProjectBatch(out bool pfShouldDelayLoadToNextIdle);
        [PreserveSig]
        int OnBeforeLoadProjectBatch([In] bool fIsBackgroundIdleBatch);
        [PreserveSig]
        int OnAfterLoadProjectBatch([In] bool fIsBackgroundIdleBatch);
        [PreserveSig]
        int OnAfterBackgroundSolutionLoadComplete();
    }
}

namespace VSLangProj
{
    /// <summary>
    /// The TypeIdentifier arguments give the scope and name that match this enum to the
    /// project-system enum, so the member values must equal the COM ones.
    /// </summary>
    [Guid("B21668EF-29F1-425D-85D7-118CB838C362")]
    [TypeIdentifier("49a1950e-3e35-4595-8cb9-920c64c44d67", "VSLangProj.prjReferenceType")]
    public enum prjReferenceType
    {
        prjReferenceTypeAssembly = 0,
        prjReferenceTypeActiveX = 1
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("35D6FB50-35B6-4C81-B91C-3930B0D95386")]
    public interface Reference
    {
        [DispId(5)]
        string Name
        {
            // These getters are InternalCall and dispatch through COM; the BStr return is
            // marshalled into a managed string.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(6)]
        prjReferenceType Type
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
        }

        [DispId(8)]
        string Path
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(10)]
        string Culture
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(10)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(16)]
        Project SourceProject
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(16)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(21)]
        string PublicKeyToken
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(21)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(22)]
        string Version
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(22)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// DefaultMember makes Item the default member, and inheriting IEnumerable lets callers loop
    /// over the references with foreach.
    /// </summary>
    [TypeIdentifier]
    [Guid("B8758EE4-0553-4BC9-8432-440449D35C14")]
    [DefaultMember("Item")]
    [ComImport]
    public interface References : IEnumerable
    {
        /// <summary>
        /// The index is marshalled as a VARIANT, so any object the COM side accepts can be passed.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Reference Item([In][MarshalAs(UnmanagedType.Struct)] object index);
    }

    [TypeIdentifier]
    [Guid("2CFB826F-F6BF-480D-A546-95A0381CC411")]
    [ComImport]
    public interface VSProject
    {
        [DispId(1)]
        References References
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}

namespace Telerik.JustMock.VS.Async.Commands
{
    /// <summary>
    /// Each command can attach itself to an OleMenuCommandService and later refresh its state
    /// through UpdateCommand.
    /// </summary>
    public interface IJustMockCommand
    {
        void UpdateCommand();

        void AttachCommand(OleMenuCommandService mcs);
    }
}
