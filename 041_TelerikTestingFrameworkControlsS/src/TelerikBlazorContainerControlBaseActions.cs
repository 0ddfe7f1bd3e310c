/*
 * Extension helpers that link a control to the TelerikBlazor client registry through its data-id
 * attribute. They read the id, find another control by id anywhere in the page, or ask the browser
 * which registered instance is anchored to this control's element. The time picker chains the last
 * two to reach its popup.
 */
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor
{
    internal static class TelerikBlazorContainerControlBaseActions
    {
        public static string GetElementDataId(this TelerikBlazorContainerControlBase control)
        {
            // Takes the first attribute named exactly data-id and returns null when there is none.
            var dataIdAttribute = control.BaseElement.Attributes.Where(attr => attr.Name == "data-id").FirstOrDefault();
            return dataIdAttribute?.Value;
        }

        public static TControl FindControlByDataId<TControl>(
            this TelerikBlazorContainerControlBase control,
            string dataId) where TControl : ArtOfTest.WebAii.Controls.Control, new()
        {
            var matchClauses = new string[] { $"data-id={dataId}" };
            var matchExpression = new ArtOfTest.WebAii.Core.HtmlFindExpression(matchClauses);
            // Searches from the owner browser rather than inside this control, so the match may
            // lie anywhere in the page.
            return control.OwnerBrowser.Find.ByExpression(matchExpression).As<TControl>();
        }

        public static string GetAnchoredElementDataId(this TelerikBlazorContainerControlBase control)
        {
            var dataId = GetElementDataId(control);
            // Looks up this control's instance by data-id and takes its element, then returns the
            // key of the registered instance whose anchor is that same element; _instances must
            // already exist.
            var script =
$@"(function() {{
    var element = TelerikBlazor._instances['{dataId}'].element;
    for (var prop in TelerikBlazor._instances) {{
        if (element == TelerikBlazor._instances[prop].anchor) return prop;
    }}
}})()";
            return control.OwnerBrowser.Actions.InvokeScript(script);
        }
    }
}
