/*
 * Declares a preview hook that fills a collection of descriptor value stores for a target element.
 */
using System.Windows.Controls;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.TeamPulse;
using ArtOfTest.Common.Design.Translation;

namespace ArtOfTest.Common.Design.Extensibility
{
    public interface ISentenceListPreview
    {
        void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection);
    }
}
