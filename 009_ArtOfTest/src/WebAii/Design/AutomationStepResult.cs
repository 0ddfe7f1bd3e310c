using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Converters;
using ArtOfTest.WebAii.Design.Execution.ProxyClasses;
using ArtOfTest.WebAii.Design.Execution.ProxyClasses.Interfaces;
using Newtonsoft.Json;
using static ArtOfTest.Common.Design.VersionConstants;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The result of one executed step of a test: which test and step it belongs to, how it ended and, when it
    /// failed, the execution error with the host's state at that moment. TestResult counts and logs these as they
    /// are added. Test-as-step and logical steps have their own results (TestAsStepResult, LogicalStepResult), which
    /// carry the nested test's result.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class AutomationStepResult : IXmlPersistable
    {
        private ExecutionException exception;
        private ResultType resultType = ResultType.NotRun;

        public AutomationStepResult()
        {
            TestId = string.Empty;
        }

        /// <summary>
        /// The UniqueId of the test the step belongs to; a step of another test (a test used as a step) is not counted
        /// in this test's executed steps.
        /// </summary>
        [JsonProperty]
        public string TestId { get; set; }

        [JsonProperty]
        public string TestName { get; set; }

        [JsonProperty]
        public string TestPath { get; set; }

        /// <summary>
        /// The index of the step in its test (the step's Order less one).
        /// </summary>
        [JsonProperty]
        public int TestStepIndex { get; set; }

        /// <summary>
        /// The order in which the step ran in the test's execution.
        /// </summary>
        [JsonProperty]
        public int Order { get; set; }

        [JsonProperty]
        public int HashCode { get; set; }

        /// <summary>
        /// The RunTimeId of the executed step (the step itself is not kept with its result).
        /// </summary>
        [JsonProperty]
        public Guid RunTimeStepId { get; set; }

        [JsonProperty]
        public string StepDescription { get; set; }

        /// <summary>
        /// The message the step logs when it fails.
        /// </summary>
        [JsonProperty]
        public string LogMessageOnError { get; set; }

        [JsonProperty]
        public ResultType ResultType
        {
            get { return resultType; }
            set { resultType = value; }
        }

        [JsonProperty]
        public bool IsManual { get; set; }

        /// <summary>
        /// The comment the user gave a manual step's result.
        /// </summary>
        [JsonProperty]
        public string UserComment { get; set; }

        /// <summary>
        /// The host's state kept with a step that did not fail (a failed step keeps it in its Exception).
        /// </summary>
        [JsonProperty]
        public IAutomationHostState State { get; set; }

        /// <summary>
        /// Whether the image of the failure is saved in the result's resource folder.
        /// </summary>
        [JsonProperty]
        public bool HasImage { get; set; }

        /// <summary>
        /// What the step ran into without failing (an element found by its image instead of its find expression);
        /// null until the first is added.
        /// </summary>
        [JsonProperty]
        public List<Warning> Warnings { get; private set; }

        /// <summary>
        /// The test result that took this step result in.
        /// </summary>
        public TestResult ParentTestResult { get; set; }

        /// <summary>
        /// Keeps the host's state as the step starts (its DOM when the host is a browser, and its image), described
        /// by the step's description, for a recapture run (the targets are found again from the DOM; they are not kept).
        /// </summary>
        public void StoreHostState(IAutomationHost host, List<ArtOfTest.Common.ITargetElement> targets, string description)
        {
            if (host == null)
                return;
            ArtOfTest.WebAii.Core.Browser browser = host as ArtOfTest.WebAii.Core.Browser;
            State = new AutomationHostState(browser != null ? browser.ViewSourceString : null, host.Capture(),
                BrowserStateCaptureMode.DomAndImage, host.TechnologyType, description);
        }

        public void AddWarning(Warning warning)
        {
            if (Warnings == null)
            {
                Warnings = new List<Warning>();
            }

            Warnings.Add(warning);
        }

        [JsonProperty]
        [JsonConverter(typeof(ProxyExecutionExceptionConverter))]
        public virtual ExecutionException Exception
        {
            get
            {
                // An error read lazily from a saved result is resolved on first access.
                if (exception is IProxyClass)
                {
                    exception = new ProxyHandler<ExecutionException>().DeserializeConcreteClass(exception);
                }

                return exception;
            }

            set { exception = value; }
        }

        /// <summary>
        /// Writes the failure's host state (its DOM and image) into the resource folder, under the results folder when
        /// one is given; the state then names the files relative to the results folder.
        /// </summary>
        public void PersistStepFailureResourcesOnDisk(string projectResultsPath, string resourceFolder)
        {
            AutomationHostState hostState = (Exception != null ? Exception.HostState : State) as AutomationHostState;
            if (hostState == null)
            {
                return;
            }

            hostState.SaveTo(Path.Combine(projectResultsPath ?? string.Empty, resourceFolder), Guid.NewGuid().ToString("N"));
            if (hostState.DomFilePath != null)
            {
                hostState.DomFilePath = Path.Combine(resourceFolder, Path.GetFileName(hostState.DomFilePath));
            }

            if (hostState.ImageFilePath != null)
            {
                hostState.ImageFilePath = Path.Combine(resourceFolder, Path.GetFileName(hostState.ImageFilePath));
                HasImage = true;
            }
        }

        /// <summary>
        /// Drops the reference an error read lazily from XML holds to the XML store.
        /// </summary>
        internal void Release()
        {
            IProxyClass proxy = exception as IProxyClass;
            if (proxy != null)
            {
                proxy.XmlStoreNode = null;
            }
        }

        #region IXmlPersistable Members

        private class XmlDataKeys
        {
            public const string TestId = "TestId";
            public const string TestName = "TestName";
            public const string TestPath = "TestPath";
            public const string TestStepIndex = "TestStepIndex";
            public const string Order = "Order";
            public const string StepDescription = "StepDescription";
            public const string LogMessageOnError = "LogMessageOnError";
            public const string ResultType = "ResultType";
            public const string Exception = "Exception";
        }

        public virtual string RootName
        {
            get { return "AutomationStepResult"; }
        }

        public Version CurrentVersion
        {
            get { return new Version(DesignerVersion); }
        }

        public virtual void SaveTo(XmlStoreNode store)
        {
            throw new SerializationException("This class should be serialized via DCS or JSON.net");
        }

        /// <summary>
        /// Reads a step result of an older XML result file; the error is read when first asked for.
        /// </summary>
        public virtual void LoadFrom(XmlStoreNode store)
        {
            TestId = store.GetValue<string>(XmlDataKeys.TestId);
            TestName = store.GetValue<string>(XmlDataKeys.TestName);
            TestPath = store.GetValue<string>(XmlDataKeys.TestPath);
            TestStepIndex = store.GetValue<int>(XmlDataKeys.TestStepIndex);
            Order = store.GetValue<int>(XmlDataKeys.Order);
            StepDescription = store.GetValue<string>(XmlDataKeys.StepDescription);
            LogMessageOnError = store.GetValue<string>(XmlDataKeys.LogMessageOnError);
            resultType = store.GetValue<ResultType>(XmlDataKeys.ResultType);
            exception = new ProxyExecutionException { XmlStoreNode = store, XmlLabel = XmlDataKeys.Exception };
        }

        public XmlBlob XmlBlob { get; set; }

        #endregion
    }
}
