using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Designer.Interfaces;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using ServiceProvider = Microsoft.VisualStudio.Shell.ServiceProvider;

namespace ArtOfTest.WebAiiVSIP.CodeGeneration
{
    /// <summary>
    /// The base of the package's single-file generators (custom tools). The IDE hands a generator the input
    /// file's path, text and default namespace through IVsSingleFileGenerator.Generate and writes the bytes that
    /// GenerateCode returns to the generated file; a null result writes nothing and reports failure.
    /// </summary>
    public abstract class BaseCodeGenerator : IVsSingleFileGenerator
    {
        private IVsGeneratorProgress _codeGeneratorProgress;
        private string _codeFileNameSpace = string.Empty;
        private string _codeFilePath = string.Empty;

        /// <summary>
        /// The namespace the IDE gives the generated code (the project's default namespace and the file's folders).
        /// </summary>
        protected string FileNameSpace
        {
            get { return _codeFileNameSpace; }
        }

        /// <summary>
        /// The full path of the file the generator runs on.
        /// </summary>
        protected string InputFilePath
        {
            get { return _codeFilePath; }
        }

        /// <summary>
        /// The IDE's progress and error sink of the running generation; null when the IDE gives none.
        /// </summary>
        internal IVsGeneratorProgress CodeGeneratorProgress
        {
            get { return _codeGeneratorProgress; }
        }

        int IVsSingleFileGenerator.DefaultExtension(out string pbstrDefaultExtension)
        {
            try
            {
                pbstrDefaultExtension = GetDefaultExtension();
                return VSConstants.S_OK;
            }
            catch (Exception)
            {
                pbstrDefaultExtension = string.Empty;
                return VSConstants.E_FAIL;
            }
        }

        int IVsSingleFileGenerator.Generate(string wszInputFilePath, string bstrInputFileContents, string wszDefaultNamespace,
            IntPtr[] rgbOutputFileContents, out uint pcbOutput, IVsGeneratorProgress pGenerateProgress)
        {
            if (bstrInputFileContents == null)
            {
                throw new ArgumentNullException("bstrInputFileContents");
            }

            _codeFilePath = wszInputFilePath;
            _codeFileNameSpace = wszDefaultNamespace;
            _codeGeneratorProgress = pGenerateProgress;

            byte[] bytes = GenerateCode(bstrInputFileContents);
            if (bytes == null)
            {
                rgbOutputFileContents[0] = IntPtr.Zero;
                pcbOutput = 0;
                return VSConstants.E_FAIL;
            }

            // The IDE frees the buffer it is handed, so it is allocated with the COM allocator.
            rgbOutputFileContents[0] = Marshal.AllocCoTaskMem(bytes.Length);
            Marshal.Copy(bytes, 0, rgbOutputFileContents[0], bytes.Length);
            pcbOutput = (uint)bytes.Length;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The extension (with its dot) of the generated file.
        /// </summary>
        protected abstract string GetDefaultExtension();

        /// <summary>
        /// The generated file's bytes for the input file's text, or null when nothing can be generated.
        /// </summary>
        protected abstract byte[] GenerateCode(string inputFileContent);

        /// <summary>
        /// Reports an error at a line and column of the input file to the IDE's error list.
        /// </summary>
        protected virtual void GeneratorError(uint level, string message, uint line, uint column)
        {
            IVsGeneratorProgress progress = CodeGeneratorProgress;
            if (progress != null)
            {
                progress.GeneratorError(0, level, message, line, column);
            }
        }
    }

    /// <summary>
    /// A single-file generator that the IDE sites in the project: it asks the site for the project language's
    /// CodeDOM provider, and the generated file takes that provider's extension. Without a site, or when the site
    /// offers no provider, it generates C#.
    /// </summary>
    public abstract class BaseCodeGeneratorWithSite : BaseCodeGenerator, IObjectWithSite
    {
        private object _site;
        private CodeDomProvider _codeDomProvider;
        private ServiceProvider _serviceProvider;

        void IObjectWithSite.SetSite(object pUnkSite)
        {
            _site = pUnkSite;
            _codeDomProvider = null;
            _serviceProvider = null;
        }

        void IObjectWithSite.GetSite(ref Guid riid, out IntPtr ppvSite)
        {
            if (_site == null)
            {
                throw new COMException("object is not sited", VSConstants.E_FAIL);
            }

            IntPtr unknown = Marshal.GetIUnknownForObject(_site);
            try
            {
                IntPtr pointer;
                Marshal.QueryInterface(unknown, ref riid, out pointer);
                if (pointer == IntPtr.Zero)
                {
                    throw new COMException("site does not support requested interface", VSConstants.E_NOINTERFACE);
                }
                ppvSite = pointer;
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        /// <summary>
        /// A service of the site, or null when the generator is not sited.
        /// </summary>
        protected object GetService(Guid service)
        {
            IOleServiceProvider oleServiceProvider = _site as IOleServiceProvider;
            if (oleServiceProvider == null)
            {
                return null;
            }
            if (_serviceProvider == null)
            {
                _serviceProvider = new ServiceProvider(oleServiceProvider);
            }
            return _serviceProvider.GetService(service);
        }

        /// <summary>
        /// The CodeDOM provider of the project's language (the designer's IVSMDCodeDomProvider service, whose
        /// service id is its interface id), else the C# provider.
        /// </summary>
        protected virtual CodeDomProvider GetCodeProvider()
        {
            if (_codeDomProvider == null)
            {
                IVSMDCodeDomProvider provider = GetService(typeof(IVSMDCodeDomProvider).GUID) as IVSMDCodeDomProvider;
                if (provider != null)
                {
                    _codeDomProvider = provider.CodeDomProvider as CodeDomProvider;
                }
                if (_codeDomProvider == null)
                {
                    _codeDomProvider = CodeDomProvider.CreateProvider("C#");
                }
            }
            return _codeDomProvider;
        }

        protected override string GetDefaultExtension()
        {
            string extension = GetCodeProvider().FileExtension;
            if (!string.IsNullOrEmpty(extension))
            {
                extension = "." + extension.TrimStart('.');
            }
            return extension;
        }
    }
}
