using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A step's sentence (Sentence, as the recording surface's sentence list builds it): when one parameter changes,
    /// the descriptor shows and hides others, and each parameter's editor (003's SentenceParamUI3D, which listens
    /// for "IsVisible") is told.
    /// </summary>
    public class SentenceTests
    {
        [Fact]
        public void Verifying_a_drop_down_by_text_shows_the_value_parameter_and_hides_the_index()
        {
            Sentence sentence = Sentence.CreateNew(new SelectVerificationDescriptor(), true, false);
            SentenceParam index = sentence.Params["SelectionIndex"];
            SentenceParam value = sentence.Params["SelectionValue"];
            var told = new List<string>();
            index.PropertyChanged += (s, e) => told.Add("SelectionIndex " + e.PropertyName);
            value.PropertyChanged += (s, e) => told.Add("SelectionValue " + e.PropertyName);

            sentence.Params["SelectionType"].Value = SelectDropDownType.ByText;

            Assert.False(index.IsVisible);
            Assert.True(value.IsVisible);
            Assert.Equal(new[] { "SelectionIndex IsVisible", "SelectionValue IsVisible" }, told);
        }
    }
}
