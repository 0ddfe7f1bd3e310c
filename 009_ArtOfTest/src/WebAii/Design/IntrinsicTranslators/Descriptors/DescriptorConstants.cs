namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Names the intrinsic steps share: the data contract namespace of their test files, the
    /// property grid's categories, the names of the properties they bind data to and raise
    /// changes for, and the generated code's browser reference.
    /// </summary>
    internal static class DescriptorConstants
    {
        public const string WebAiiCanvasDataContractNamespaceString = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0";

        public const string CategoryBehavior = "Behavior";
        public const string CategoryExecution = "Execution";
        public const string CategoryVerification = "Verification";

        public const string ActiveBrowser = "ActiveBrowser";

        public const string NavigateUrl = "NavigateUrl";
        public const string BaseUrl = "BaseUrl";
        public const string UseDecodedUrl = "UseDecodedUrl";

        public const string EventType = "EventType";

        public const string SelectDropDownType = "SelectDropDownType";
        public const string SelectionIndex = "SelectionIndex";
        public const string SelectionText = "SelectionText";
        public const string SelectionValue = "SelectionValue";
        public const string InvokeSelectionChanged = "InvokeSelectionChanged";

        public const string TableVerificationType = "TableVerificationType";
        public const string CompareType = "CompareType";
        public const string ExpectedCount = "ExpectedCount";
    }

    /// <summary>
    /// The designer's data contract namespace, which the set-text and content steps are saved under.
    /// </summary>
    internal static class DesignerInfo
    {
        public const string NAMESPACE = DescriptorConstants.WebAiiCanvasDataContractNamespaceString;
    }
}
