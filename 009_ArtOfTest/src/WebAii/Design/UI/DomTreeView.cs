using System;
using ArtOfTest.WebAii.ObjectModel;
using System.CodeDom;
using Microsoft.CSharp;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Logging;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Defines a delegate that returns the node text with / without attributes
    /// </summary>
    delegate String GetNodeText(DomTreeNode node);
}
