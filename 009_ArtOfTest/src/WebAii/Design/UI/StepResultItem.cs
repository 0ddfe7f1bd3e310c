/*
 * Wraps one step result for display in a results list. It turns the result's type and concrete
 * subtype into a step number, a status image, tooltip text, a drill-down flag and a description
 * with its warnings appended. ElementNode goes from the result's test id through the selected
 * project's data manager to the step, then matches a warning's find expression against the step's
 * element descriptors. OpenElementCommand hands that node to a project explorer command. Every
 * value is computed on each read from the wrapped result, except the command, which is created
 * once and cached.
 */
using System;
using System.Linq;
using System.Text;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    public class StepResultItem
    {
        /// <summary>
        /// The wrapped result, assigned only in the constructor and read by every property.
        /// </summary>
        private AutomationStepResult _result;
        public StepResultItem(AutomationStepResult result)
        {
            _result = result;
        }

        public AutomationStepResult StepResult
        {
            get
            {
                return _result;
            }
        }

        public int Order
        {
            get
            {
                // TestStepIndex is zero-based, so one is added to give a 1-based position; index 0
                // shows as step 1.
                return _result.TestStepIndex + 1;
            }
        }

        public byte[] ResultImage
        {
            get
            {
                switch (_result.ResultType)
                {
                    case ArtOfTest.Common.Design.ResultType.Pass:
                        return ArtOfTest.WebAii.Design.ProjectModel.RunResultNode.StepPassImageBytes;
                    case ArtOfTest.Common.Design.ResultType.Fail:
                        return ArtOfTest.WebAii.Design.ProjectModel.RunResultNode.StepFailImageBytes;
                    // Any result type other than Pass or Fail, NotRun included, gets the not-run
                    // image.
                    default:
                        return ArtOfTest.WebAii.Design.ProjectModel.RunResultNode.StepNotRunImageBytes;
                }
            }
        }

        private CommandHandler _openElementCommand;
        public CommandHandler OpenElementCommand
        {
            get
            {
                // The command is built on first read and reused afterwards. ElementNode is read
                // inside the lambda, so the element lookup runs each time the command executes,
                // not when the command is created.
                return _openElementCommand ?? (_openElementCommand = new CommandHandler((param) => {

                    ProjectExplorerCommands.OpenElementInEditMode.Execute(new Tuple<ElementNode, bool>(this.ElementNode, true), null);
                }));

            }
        }

        public string ToolTipText
        {
            get
            {
                // The container result kinds are checked before the result type, so a failed
                // test-as-step still shows the drill-down hint rather than the failure text.
                if (this.StepResult is TestAsStepResult)
                {
                    return "Test as step: double-click to drill-down to the inner test steps.";
                }
                else if (this.StepResult is LogicalStepResult)
                {
                    return "Double-click to drill-down to the inner test steps.";
                }
                else if (this.StepResult is CombinationStepsResult)
                {
                    return "Double-click to drill-down to the inner test steps.";
                }
                else
                {
                    switch (_result.ResultType)
                    {
                        case ArtOfTest.Common.Design.ResultType.Pass:
                            return "Passed: No further information is available.";
                        case ArtOfTest.Common.Design.ResultType.Fail:
                            return "Failed: Double-Click here for further information.";
                        default:
                            return "NotRun: No further information is available.";
                    }
                }
            }
        }

        public bool CanDrillDown
        {
            get
            {
                return CheckCanDrillDown();
            }
        }

        public bool HasWarnings
        {
            get
            {
                // For a test-as-step, warnings come from the inner test result. For other results,
                // any non-null Warnings collection counts, even an empty one.
                if (this._result is TestAsStepResult)
                {
                    return ((TestAsStepResult)_result).TestResult.HasWarnings;
                }
                else
                {
                    return this.StepResult.Warnings != null;
                }
            }
        }

        public bool HasChildWarnings
        {
            get
            {
                // Only test-as-step results can report child warnings, and only when their inner
                // test has warnings.
                return (this._result is TestAsStepResult) && ((TestAsStepResult)_result).TestResult.HasWarnings;
            }
        }

        public bool HasAvailbleFindExpressionWarning
        {
            get
            {
                // True needs a non-empty warnings list and an element that can be resolved.
                // Reading ElementNode here repeats the full project lookup on every call.
                if (this.StepResult.Warnings != null
                    && this.StepResult.Warnings.Count > 0
                    && this.ElementNode != null)
                {
                    return true;
                }
                return false;
            }
        }

        public ElementNode ElementNode
        {
            get
            {
                // The result's TestId string is parsed as a Guid to fetch the test. The as-cast
                // yields null when the returned test is not this project model's Test type.
                Test test = Orchestrator.Current.UIProject.SelectedProject.DataManager.ProjectModule.GetTest(new Guid(this.StepResult.TestId), true) as ArtOfTest.WebAii.Design.ProjectModel.Test;
                if (test == null)
                {
                    return null;
                }

                // The step is located by its 1-based position, the same number that Order shows.
                AutomationStep step = ArtOfTest.WebAii.Design.Execution.ExecutionUtils.LocateStepWithinTest(this.StepResult.TestId, this.StepResult.TestStepIndex + 1, test);
                if (step == null)
                {
                    return null;
                }

                if (step.OwnerTest.Project.Elements == null)
                {
                    return null;
                }

                // Image-based warnings are checked first. The first descriptor whose find
                // expression equals the warning's, ignoring case, decides the element. If no
                // descriptor matches, the find-expression warning check below is tried.
                FoundByImageWarning fbiWarning = this.StepResult.Warnings.OfType<FoundByImageWarning>().FirstOrDefault();
                if (fbiWarning != null)
                {
                    foreach (ElementDescriptor d in step.AutoStep.ElementDescriptors.Values)
                    {
                        if (string.Compare(d.FindExpressionInfo.Expression, fbiWarning.FindExpression, true) == 0)   //ignore case
                        {
                            return step.OwnerTest.Project.Elements.Find(d.GetBranch());
                        }
                    }
                }

                FoundByFindExpressionWarning fbfeWarning = this.StepResult.Warnings.OfType<FoundByFindExpressionWarning>().FirstOrDefault();
                if (fbfeWarning != null)
                {
                    foreach (ElementDescriptor d in step.AutoStep.ElementDescriptors.Values)
                    {
                        if (string.Compare(d.FindExpressionInfo.Expression, fbfeWarning.FindExpression, true) == 0)   //ignore case
                        {
                            return step.OwnerTest.Project.Elements.Find(d.GetBranch());
                        }
                    }
                }

                // Reached when neither warning kind is present or no descriptor expression
                // matches.
                return null;
            }
        }

        public string StepDescription
        {
            get
            {
                // Test-as-step results keep their plain description, because their warnings belong
                // to the inner test.
                if (this.HasWarnings && !(this._result is TestAsStepResult))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(_result.StepDescription);
                    foreach (var warning in this.StepResult.Warnings)
                    {
                        // Indenting each newline keeps multi-line warnings aligned under their
                        // label; "a\nb" is appended as "\n\tWarning: a\n\tb" followed by a line
                        // break.
                        var message = warning.Message.Replace("\n", "\n\t");
                        sb.AppendLine("\n\tWarning: " + message);
                    }

                    return sb.ToString();
                }
                else
                {
                    return _result.StepDescription;
                }
            }
        }

        private bool CheckCanDrillDown()
        {
            if (this._result is LogicalStepResult)
            {
                return true;
            }
            else if (this._result is CombinationStepsResult)
            {
                return true;
            }
            else if (this._result is TestAsStepResult)
            {
                // A test-as-step that never ran cannot be drilled into. Logical and combination
                // results always can, and every other result type cannot.
                if (this._result.ResultType == ArtOfTest.Common.Design.ResultType.NotRun)
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            // Only the result type name is returned, for example "Fail".
            return _result.ResultType.ToString();
        }
    }
}
