/*
 * Bundles an AutomationStepList with a TestResources object so both travel as one value; the
 * constructor stores each argument unchanged in a public, writable field.
 */
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ClearAllData
    {
        public ClearAllData(AutomationStepList stepList, TestResources testResources)
        {
            this.StepList = stepList;
            this.TestResources = testResources;
        }
        public AutomationStepList StepList;
        public TestResources TestResources;
    }
}
