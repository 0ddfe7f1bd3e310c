namespace Telerik.WebAii.Controls.Html
{
    public static class DiagramConstants
    {
        /// <summary>
        /// Key for the diagram
        /// </summary>
        public const string DiagramKey = "RadDiagram";

        /// <summary>
        /// CSS class applied to the diagram holder div.
        /// </summary>
        public const string CssRadDiagram = "RadDiagram"; //Not a class
    }
}
