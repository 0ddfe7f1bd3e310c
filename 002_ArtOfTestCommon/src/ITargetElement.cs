using System;
using System.Drawing;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Interface to define all on-page or in-IDE elements that are involved
    /// in the generic ArtOfTest find functionality and a root concept used for
    /// constructing and exposing the runtime Dynamic Document Object Model (D2OM)
    /// that is the basis for testing with WebAii
    /// </summary>
    public interface ITargetElement
    {
        /// <summary>
        /// Returns true if the passed FindExpression matches this 
        /// nodes attributes
        /// </summary>
        bool Match(IFindExpression findExpr);

        /// <summary>
        /// Sets the depth of this node in the search tree.
        /// </summary>
        void SetDepth(int depth);

        /// <summary>
        /// notifies the target element of their child node during
        /// the find process, passing a reference to the child node.
        /// This lets the target elements construct the logical tree
        /// she requires.
        /// </summary>
        void AddChildNode(ITargetElement child);

        /// <summary>
        /// Returns the depth of this element in the DOM.
        /// </summary>
        int Depth
        {
            // Depth is set through SetDepth during the find process.
            get;
        }

        void SetClosingTag(ITargetElement closingElement);

        /// <summary>
        /// Returns the children of this target element.
        /// </summary>
        ITargetElement[] GetChildren();

        /// <summary>
        /// Returns the parent target element.
        /// </summary>
        ITargetElement GetParent();

        /// <summary>
        /// Returns the parent target element, if it is the host reference.
        /// </summary>
        /// <returns>Parent of host, null if one doesn't exist</returns>
        ITargetElement GetHostParent();


        /// <summary>
        /// Sets the parent target element.
        /// </summary>
        void SetParent(ITargetElement parent);

        /// <summary>
        /// Get whether this element is a logical test region
        /// </summary>
        bool IsTestRegion { get; }

        /// <summary>
        /// This function should perform whatever actions are required
        /// by the underlying automation implementation to ensure that the runtime
        /// D2OM reference to the element is valid.This function can and will be
        /// called multiple times in the course of the design-time D2OM loading and 
        /// parsing process, and also during run-time.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Returns the parsed representations of the target element.
        /// </summary>
        ParsedElement ParsedElement { get; }

        /// <summary>
        /// Hierarchical matching compares elements by this value, so it must stay the same for the
        /// same element across searches.
        /// </summary>
        int GetUniqueHashCode();
        /// <summary>
        /// Expressions with hierarchical dependencies need this to be set; FindExpression.Match
        /// throws when it is null.
        /// </summary>
        IAutomationHost Host { get; }
        Rectangle GetRectangle();

        TechnologyType TechnologyType { get; }
        Bitmap Capture();

        /// <summary>
        /// The element's image with the OS version it was taken on.
        /// </summary>
        ElementImage CaptureImage();

        /// <summary>
        /// A short text that names the element to a user.
        /// </summary>
        string GetStringPresentation();
    }
}
