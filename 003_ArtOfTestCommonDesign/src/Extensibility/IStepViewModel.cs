/*
 * Describes a step as shown in a view: its editable description, its kind, the automation step
 * behind it and an optional custom editor.
 */
using System;
using System.Windows.Controls;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.Common.Design.Extensibility
{
    public interface IStepViewModel
    {
        String Description {get; set;}
        StepViewModelType StepViewModelType {get;}
        AutomationStepBase AutomationStep { get; }
        ICustomEditor CustomEditor { get; set; }
        void UpdateDescription();
    }
}
