/*
 * A package implementation combines Initialize, disposal and solution option persistence through
 * IVsPersistSolutionOpts.
 */
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.ComponentModel.Design;

namespace Telerik.JustMock.VS
{
    public interface IJustMockPackageImplementation : IDisposable, IVsPersistSolutionOpts
    {
        void Initialize(IVsShell shellService, IMenuCommandService menuCommandService);
    }
}
