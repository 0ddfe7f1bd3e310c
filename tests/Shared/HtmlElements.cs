using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace Tests.Shared
{
    // A step's element on a page, found by its id, as a recorded step holds it.
    public static class HtmlElements
    {
        // Under the key, or the step's primary target where none is named.
        public static void AddElement(AutomationDescriptor step, PageUri page, string id, string friendlyName, Type controlType, string key = null)
        {
            key = key ?? step.PrimaryTargetKey;
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new HtmlFindExpression("id=" + id)) };
            var find = new FindExpressionElement(expressions, friendlyName, TechnologyType.Html, ProjectModelNodeKind.ElementNode);
            step.ElementDescriptors.Add(key, new ElementDescriptor(key, page, null, null, find, controlType, string.Empty));
        }
    }
}
