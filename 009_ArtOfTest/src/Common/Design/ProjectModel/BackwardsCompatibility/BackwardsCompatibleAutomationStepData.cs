namespace ArtOfTest.Common.Design.ProjectModel.BackwardsCompatibility
{
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;

    /// <summary>
    /// Left out of the loader's known types; DataContractSerializer matches this contract by name
    /// and the namespace below, so changing either stops older saved steps from reading.
    /// </summary>
    [OmitFromLoaderKnownTypes]
    [DataContract(
        Namespace = "http://artoftest.example/schemas/WebAiiDesignCanvas/1.0.0")]
    internal class BackwardsCompatibleAutomationStepData
    {
        /// <summary>
        ///     Human readable description of the step (e.g. Wait for the
        ///     Image node, Click the Save button)
        /// </summary>
        [DataMember(
            Name = "Description")]
        public string Description;

        /// <summary>
        ///     Unique identifier for the Dom associated with this step
        ///     at the time of recording.
        /// </summary>
        [DataMember(
            Name = "DomStateKey")]
        public string DomStateKey;

        /// <summary>
        ///     The internal descriptor that represents the actual coded UI implementation
        ///     of this step
        /// </summary>
        [DataMember(
            Name = "Step")]
        public AutomationDescriptor Step;

        /// <summary>
        ///     Value indicating if the step is enabled (executed) during a test.
        /// </summary>
        [DataMember(
            Name = "Enabled")]
        public bool Enabled;

        /// <summary>
        ///     Numeric value used to order this test step. When added, its step number
        ///     is sequential, but if added between existing steps, produces a large
        ///     Order value. When the test is rendered, if values are not sequential,
        ///     they are renumbered.
        /// </summary>
        [DataMember(
            Name = "Order")]
        public int Order;

        /// <summary>
        ///     A globally unique identifier (GUID) that uniquely identifies
        ///     this test step.
        /// </summary>
        [DataMember(
            Name = "Id")]
        public string Id;

        /// <summary>
        ///     A TestCanvasStepState enumeration type that identifies
        ///     the current processing state of the step.
        /// </summary>
        [DataMember(
            Name = "StepState")]
        public AutomationStepState StepState;

        /// <summary>
        ///     Flag that indicates whether a test should continue when this step
        ///     fails. When this flag is false, and a this step fails, the test is
        ///     immediatelye stopped and report as a failure.
        /// </summary>
        [DataMember(
            Name = "ContinueOnFailure")]
        public bool ContinueOnFailure;

        /// <summary>
        ///     The key used to find the image displayed within the TestCanvas item.
        ///     This is used to control the color of the icon as the test executes.
        /// </summary>
        [DataMember(
            Name = "StepImageKey")]
        public string StepImageKey;

        /// <summary>
        ///     Version number is used to support future additions to this class and provide backwards
        ///     compatible reading of TestCanvasStepData.
        /// </summary>
        [DataMember(
            Name = "Version")]
        public int Version;
    }
}
