using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// An item of the step builder (the steps that the translators offer for the element selected in the element
    /// explorer): a new step of the offered kind, aimed at a copy of the element, and described without "Verify".
    /// </summary>
    public class StepBuilderItemTests
    {
        [Fact]
        public void An_offered_step_is_aimed_at_a_copy_of_the_element_and_described_without_verify()
        {
            var page = new PageUri(new Uri("http://127.0.0.1/login"), "Login");
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new HtmlFindExpression("id=note")) };
            var find = new FindExpressionElement(expressions, "note", TechnologyType.Html, ProjectModelNodeKind.ElementNode);
            var note = new ElementDescriptor("note", page, null, null, find, typeof(HtmlDiv), string.Empty);

            var item = new ElementDescriptorTaskItem(TranslatorSupportTypes.Verification, typeof(ContentVerificationDescriptor), note);

            Assert.IsType<ContentVerificationDescriptor>(item.Descriptor);
            var target = item.Descriptor.PrimaryTarget;
            Assert.NotSame(note, target);
            Assert.Equal(item.Descriptor.PrimaryTargetKey, target.Name);
            Assert.Equal("note", note.Name);
            Assert.False(item.Description.StartsWith("Verify "));
            Assert.Equal(item.Descriptor.FriendlyDescription.Replace("Verify ", string.Empty), item.Description);
        }
    }
}
