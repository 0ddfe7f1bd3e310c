/*
 * Converts the attachments of a stored RunResult document into data; it returns nothing, so its
 * effect is on the document passed in.
 */
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.Interfaces.Storage;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
    public interface IRunResultAttachmentsConverter
    {
        void ConvertAttachmentsIntoData(IStorageDocument<RunResult> documents);
    }
}
