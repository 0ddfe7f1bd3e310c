using System;

namespace ArtOfTest.WebAii.Silverlight.Attributes
{
    /// <summary>
    /// Metadata asscoated with this attribute allows WebAii to reference the proper controltype(s) for SL projects.
    /// Must be applied to the assembly.
    /// </summary>
    [AttributeUsage( AttributeTargets.Assembly)]
    public class ContainsSilverlightTypesAttribute:Attribute
    {
        /// <summary>
        /// instantiates thie ContainsSilverlightTypesAttribute
        /// </summary>
        public ContainsSilverlightTypesAttribute()
        {
        }
    }
}
