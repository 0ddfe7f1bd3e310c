/*
 * Exposes a COM-visible filter that takes a native byte buffer of content and runs it through
 * SilverlightUtils.AppendAutomationExtension. The result goes back in a newly allocated COM
 * task-memory buffer, with a flag that tells whether the content was changed. Errors are traced
 * and rethrown to the native caller.
 */
using System;
using System.Runtime.InteropServices;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Messaging;
using ArtOfTest.WebAii.Silverlight;
using System.IO;
using ArtOfTest.WebAii.Core;


namespace ArtOfTest.InternetExplorer
{
    [ComVisible(true)]
    [Guid("57222254-F010-4B9A-A548-B5DA53BF3632")]
    [ProgId("Telerik.TestingFramework.FilterHelper")]
    public class FilterHelper : IFilterHelper
    {
        public FilterHelper()
        {

        }

        /// <summary>
        /// Outputs are set to zero and false first, so they hold defined values if an exception is
        /// rethrown. On success the caller owns outBuf, allocated with AllocCoTaskMem and sized by
        /// outSize.
        /// </summary>
        public void FilterFile(
            IntPtr inBuf,
            int inSize,
            out IntPtr outBuf,
            out int outSize,
            out bool didInject)
        {
            // Important: DO NOT call TraceInfo.Error.WriteLine() from this method - This method is invoked by BHO implemented in .NET
            // which causes BHO to crash, resulting in IE rendering process to crash

            TraceInfo.Framework.StartFunctionScope();
            outBuf = IntPtr.Zero;
            outSize = 0;
            didInject = false;

            try
            {
                Byte[] inData = new Byte[inSize];
                // Copies exactly inSize bytes; an inSize of 0 gives an empty array and stream.
                Marshal.Copy(inBuf, inData, 0, inSize);

                MemoryStream inStream = new MemoryStream(inData);
                MemoryStream outStream;

                didInject = this.FilterFile(inStream, out outStream);

                outSize = (int)outStream.Length;
                outBuf = Marshal.AllocCoTaskMem(outSize);
                // ToArray copies the whole output stream, so outSize matches the copied bytes.
                Marshal.Copy(outStream.ToArray(), 0, outBuf, outSize);

            }
            catch (Exception e)
            {
                TraceInfo.Error.WriteException(e);
                throw;
            }
            finally
            {
                TraceInfo.Framework.WriteLine("Filter flag: " + didInject.ToString());
                TraceInfo.Framework.EndFunctionScope();
            }
        }

        private bool FilterFile(MemoryStream inStream, out MemoryStream outStream)
        {
            outStream = SilverlightUtils.AppendAutomationExtension(inStream, false);
            // Compares references: the content counts as injected only when a different stream
            // object is returned, not when the bytes differ.
            return (inStream != outStream);
        }
    }
}
