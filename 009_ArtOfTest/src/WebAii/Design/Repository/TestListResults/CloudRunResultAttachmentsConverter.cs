using System;
using System.IO;
using System.Linq;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.TestStudio.Interfaces.Storage;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
    /// <summary>
    /// A run result downloaded from the cloud names the DOM and image files of its failed steps; the files come
    /// along as the document's attachments (by file name). They are written to a folder of the result under the
    /// temp folder, and the steps' host states point at them there.
    /// </summary>
    public class CloudRunResultAttachmentsConverter : IRunResultAttachmentsConverter
    {
        public void ConvertAttachmentsIntoData(IStorageDocument<RunResult> documents)
        {
            if (documents == null || documents.Data == null || documents.Attachments == null || documents.Attachments.Count == 0)
            {
                return;
            }

            string folder = Path.Combine(Path.GetTempPath(), "RunResultAttachments", documents.Data.Id.ToString("N"));
            foreach (TestResult testResult in documents.Data.TestResults)
            {
                foreach (AutomationStepResult stepResult in testResult.StepResults)
                {
                    AutomationHostState hostState = (stepResult.Exception != null ? stepResult.Exception.HostState : stepResult.State) as AutomationHostState;
                    if (hostState == null)
                    {
                        continue;
                    }

                    hostState.DomFilePath = WriteAttachment(documents, hostState.DomFilePath, folder);
                    hostState.ImageFilePath = WriteAttachment(documents, hostState.ImageFilePath, folder);
                }
            }
        }

        /// <summary>
        /// The file the attachment named like the path was written to; the path as it was when no attachment has
        /// its name.
        /// </summary>
        private static string WriteAttachment(IStorageDocument<RunResult> document, string path, string folder)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            string name = Path.GetFileName(path.Replace('\\', Path.DirectorySeparatorChar));
            IBinaryStorageDocument attachment = document.Attachments.FirstOrDefault(a =>
                a.StreamData != null && string.Equals(a.Filename, name, StringComparison.OrdinalIgnoreCase));
            if (attachment == null)
            {
                return path;
            }

            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, name);
            using (FileStream file = File.Create(target))
            {
                attachment.StreamData.CopyTo(file);
            }

            return target;
        }
    }
}
