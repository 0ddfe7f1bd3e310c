using System;

namespace ArtOfTest.WebAii.ObjectModel
{
    /// <summary>
    /// A constraint of a FindParam: an element found by Definition must be the ancestor Level
    /// levels up (see FindParamExtension.ToExpression, which makes it a HierarchyConstraint).
    /// </summary>
    [Serializable]
    public class FindParamConstraint
    {
        public FindParamConstraint(int level, FindParam definition)
        {
            Level = level;
            Definition = definition;
        }

        public int Level { get; set; }

        public FindParam Definition { get; set; }
    }
}
