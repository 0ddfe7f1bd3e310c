/*
 * Holds the outcome of a logical step in a test run: which branch ran and the step list to
 * continue with, the results of nested test content, and loop bookkeeping. Only members marked
 * JsonProperty are written by Json.NET, so the next steps, branch index and original description
 * are kept in memory only. XML support is read-only: SaveTo refuses, while LoadFrom restores the
 * persisted fields from an XML store.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Serialization;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Design.Execution
{
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class LogicalStepResult : AutomationStepResult
    {
        AutomationStepList _nextSteps = null;
        /// <summary>
        /// -1 means no branch has been recorded; SetNextSteps sets it together with the step list.
        /// </summary>
        int _branchTaken = -1;

        TestResult _childResult;
        string _logicDetails;
        int _loopIteration = 0;
        bool _isLoop;

        [JsonProperty]
        public TestResult InnerResult
        {
            get => innerResult;
            set => innerResult = value;
        }

        public int BranchTaken
        {
            get => _branchTaken;
            internal set => _branchTaken = value;
        }

        [JsonProperty]
        public TestResult ChildResult
        {
            get => _childResult;
            set => _childResult = value;
        }

        public AutomationStepList GetNextSteps()
        {
            return _nextSteps;
        }

        /// <summary>
        /// Sets the step list and branch index as one pair; BranchTaken's internal setter can
        /// change the index alone.
        /// </summary>
        public void SetNextSteps(AutomationStepList stepList, int branchTaken)
        {
            _nextSteps = stepList;
            _branchTaken = branchTaken;
        }

        [JsonProperty]
        public string LogicDetails
        {
            get => _logicDetails;
            set => _logicDetails = value;
        }

        [JsonProperty]
        public int LoopIteration
        {
            get => _loopIteration;
            set => _loopIteration = value;
        }

        [JsonProperty]
        public bool IsLoop
        {
            get => _isLoop;
            set => _isLoop = value;
        }
        TestResult innerResult;

        string _originalDescription;

        public string OriginalDescription
        {
            get => _originalDescription;
            set => _originalDescription = value;
        }

        public override ExecutionException Exception
        {
            get
            {
                // A failed inner result takes precedence and its FailureException is reported
                // instead of the base one, so a value assigned through the setter below is hidden
                // while InnerResult is failing.
                if (this.InnerResult != null && this.InnerResult.Result == ResultType.Fail)
                {
                    return this.InnerResult.FailureException;
                }

                return base.Exception;
            }

            set => base.Exception = value;
        }

        #region XmlBlobable Members

        public override string RootName => "LogicalStepResult";

        private class XmlDataKeys
        {
            public const string TestResult = "TestResult";
        }

        public override void SaveTo(XmlStoreNode store)
        {
            throw new System.Runtime.Serialization.SerializationException("This class should be serialized via DCS or JSON.net");
        }

        public override void LoadFrom(XmlStoreNode store)
        {
            // Base fields load first. The child result is stored under the "TestResult" key and
            // the other fields use literal key names, while the next steps and branch index are
            // not restored, so BranchTaken stays -1 unless set elsewhere.
            base.LoadFrom(store);

            _childResult = store.GetValue<TestResult>(XmlDataKeys.TestResult);
            innerResult = store.GetValue<TestResult>("innerResult");

            _isLoop = store.GetValue<bool>("isLoop");
            _loopIteration = store.GetValue<int>("loopIteration");
            _logicDetails = store.GetValue<string>("logicDetails");
        }
        #endregion
    }
}
