namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.Common.Design.ProjectModel.Elements;

    /// <summary>
    /// The element node data of an HTML element: its one find expression, for the web.
    /// </summary>
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    public class HtmlFindExpressionElement : FindExpressionElement
    {
        public HtmlFindExpressionElement(IFindExpression expression, string friendlyName)
            : base(new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Web, expression) },
                friendlyName, TechnologyType.Web, ProjectModelNodeKind.ElementNode)
        {
        }
    }
}
