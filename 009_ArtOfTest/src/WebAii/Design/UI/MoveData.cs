/*
 * Carries two StepData lists, one for the execute side and one for the unexecute side, plus a
 * single StepData reference for the execute side, all set by the constructor.
 */
using System.Collections.Generic;

using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    public class MoveData
    {
        public List<StepData> StepsOnExecute;
        public StepData ExecuteReference;
        public List<StepData> StepsOnUnexecute;

        public MoveData(List<StepData> stepsOnExecute,
            StepData executeReference,
            List<StepData> stepsOnUnexecute)
        {
            StepsOnExecute = stepsOnExecute;
            ExecuteReference = executeReference;
            StepsOnUnexecute = stepsOnUnexecute;
        }
    }
}
