/*
 * Declares three drill-down actions, DrillHere, GoToParent and GoToRoot, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    public enum DrillDownActionType
    {
        DrillHere,
        GoToParent,
        GoToRoot
    }
}
