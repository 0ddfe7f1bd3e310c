/*
 * Contract for an editor that builds rule parameters for a target element, loads an existing
 * AutomationDescriptor into them, validates them and writes them back with Apply. In RuleEditor,
 * Initialize or LoadDescriptor must succeed before Apply can run.
 */
using System;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;


namespace ArtOfTest.Common.Design.Extensibility.Editors
{
    [CLSCompliant(false)]
    public interface IRuleEditor
    {
        bool Initialize(ITargetElement element, bool withoutElement, out string failureError);
        void LoadDescriptor(AutomationDescriptor descriptor, bool withoutElement);
        void Apply();
        bool ValidateParameters(out string errorInfo);

        AutomationDescriptor Descriptor { get; }
        IRuleParameter[] Parameters { get; }
        ITargetElement TargetElement { get; }
    }
}
