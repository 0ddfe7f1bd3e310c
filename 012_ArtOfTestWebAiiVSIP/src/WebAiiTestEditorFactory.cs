namespace ArtOfTest.WebAiiVSIP
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

    /// <summary>
    /// The editor of the test type's files (registered by the package's Initialize and named in its RegisterTestType
    /// attribute): the IDE asks it for an editor when a test is opened, and gets a WebAiiTestEditorPane around a new
    /// WebAiiTestEditorControl, which is both the document's data and its view.
    /// </summary>
    [Guid(GuidList.guidWebAiiVSIPEditorFactoryString)]
    internal sealed class WebAiiTestEditorFactory : IVsEditorFactory, IDisposable
    {
        private ServiceProvider _serviceProvider;

        public int SetSite(IOleServiceProvider psp)
        {
            _serviceProvider = new ServiceProvider(psp);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Only the primary view is offered.
        /// </summary>
        public int MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
        {
            pbstrPhysicalView = null;
            return VSConstants.LOGVIEWID_Primary == rguidLogicalView ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
        }

        public int Close()
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// A document that is already open in another editor (an existing doc data) can't be shown in this one.
        /// </summary>
        public int CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView, IVsHierarchy pvHier,
            uint itemid, IntPtr punkDocDataExisting, out IntPtr ppunkDocView, out IntPtr ppunkDocData, out string pbstrEditorCaption,
            out Guid pguidCmdUI, out int pgrfCDW)
        {
            ppunkDocView = IntPtr.Zero;
            ppunkDocData = IntPtr.Zero;
            pbstrEditorCaption = null;
            pguidCmdUI = GuidList.guidWebAiiVSIPEditorFactory;
            pgrfCDW = 0;

            if ((grfCreateDoc & (VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT)) == 0)
                return VSConstants.E_INVALIDARG;

            if (punkDocDataExisting != IntPtr.Zero)
                return VSConstants.VS_E_INCOMPATIBLEDOCDATA;

            WebAiiTestEditorPane pane = new WebAiiTestEditorPane(GuidList.guidWebAiiVSIPEditorFactory, new WebAiiTestEditorControl(), _serviceProvider);
            ppunkDocView = Marshal.GetIUnknownForObject(pane);
            ppunkDocData = Marshal.GetIUnknownForObject(pane);
            pbstrEditorCaption = string.Empty;
            return VSConstants.S_OK;
        }

        public void Dispose()
        {
            if (_serviceProvider != null)
            {
                _serviceProvider.Dispose();
                _serviceProvider = null;
            }
        }
    }
}
