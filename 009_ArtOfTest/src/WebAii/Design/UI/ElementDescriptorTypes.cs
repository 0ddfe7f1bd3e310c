/*
 * Plain property bag grouping an element descriptor, a test, a map from translator support type to
 * an array of types, and a technology type; it holds no logic.
 */
using System;
using System.Collections.Generic;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAii.Design.UI
{
    public class ElementDescriptorTypes
    {
        public ElementDescriptorTypes() { }

        public Common.Design.Extensibility.Descriptors.ElementDescriptor ElementDescriptor { get; set; }

        public Test ImageSourceOwnerTest { get; set; }

        public Dictionary<TranslatorSupportTypes, Type[]> DescriptorTypes { get; set; }

        public Common.TechnologyType TechType { get; set; }
    }
}
