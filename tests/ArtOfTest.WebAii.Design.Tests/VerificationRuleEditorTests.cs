using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Editors;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The rule editor of a content verification over an element of a page: the part of the element picked fills
    /// the expected value from the element, the rule is valid once its three parameters are set, and applying it
    /// writes the verification.
    /// </summary>
    public class VerificationRuleEditorTests
    {
        [Fact]
        public void A_content_rule_fills_the_expected_value_from_the_element_and_applies_once_all_its_parameters_are_set()
        {
            var note = (Element)new HtmlTreeBuilder().BuildDomTree("<form><p id='note'>Hello <b>you</b></p></form>").GetChildren().Single();
            var editor = new ContentVerificationRuleUI();
            string error;
            Assert.True(editor.Initialize(note, false, out error));

            IRuleParameter part = editor.Parameters[0], compare = editor.Parameters[1], expected = editor.Parameters[2];
            part.SelectedValue = FindContentType.InnerText;
            Assert.Equal(note.InnerText, expected.SelectedValue);
            part.SelectedValue = FindContentType.StartTagContent;
            Assert.Equal(note.Content, expected.SelectedValue);

            Assert.False(editor.ValidateParameters(out error));
            Assert.Equal("One of the parameters is not set.", error);

            compare.SelectedValue = StringCompareType.Contains;
            expected.SelectedValue = "Hello";
            Assert.True(editor.ValidateParameters(out error));

            var verification = (ContentVerificationDescriptor)editor.Descriptor;
            Assert.Equal(FindContentType.StartTagContent, verification.TagSegmentType);
            Assert.Equal(StringCompareType.Contains, verification.CompareType);
            Assert.Equal("Hello", verification.ExpectedString);
        }
    }
}
