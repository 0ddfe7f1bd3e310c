namespace Telerik.WebAii.Controls.Html.Constants
{
}
