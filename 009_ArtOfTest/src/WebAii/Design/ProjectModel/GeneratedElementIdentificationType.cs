using System.Xml.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// This enum helps specify whether to perform element identification via PageElements approach or via AttributeFindParam approach
    /// </summary>
    public enum GeneratedElementIdentificationType
    {
        /// <summary>
        /// It designates that the element identification should be performed via AttributeFindParam approach
        /// </summary>
        AttributeFindParam,

        /// <summary>
        /// It designates that the element identification should be performed via PageElements approach
        /// </summary>
        PageElements
    }
}
