namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// The names of the tours' steps that views serve (GuidanceHelper.UpdateAllFlowsSteps).
    /// </summary>
    public static class GuidanceConstants
    {
        public const string OpenFailingTestAgain = "Open Failing Test Again";

        public const string OpenElementForEdit = "Open Element For Edit";
    }
}
