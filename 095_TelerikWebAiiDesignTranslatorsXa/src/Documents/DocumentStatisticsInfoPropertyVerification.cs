/*
 * Compares an integer document statistic of a rich text box with an expected value, using the
 * comparison chosen in the step's sentence. Quick tasks returned by GetQuickTasks create instances
 * that carry a property path and a label. The overridden GetValueByProperty supplies the actual
 * value for a given path by reading the control's statistics. Three lists must stay in step: the
 * labels and paths used in the quick tasks, the label-to-path map built in
 * InitializeDescriptionPropertyReference, and the path cases in GetValueByProperty.
 */
using System;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Documents
{
    /// <summary>
    /// Files the step under "Statistics"; the template's placeholders name the PropertyDescription,
    /// Comparison and Value properties that make up the sentence.
    /// </summary>
    [DataContract(Name = "DocumentStatisticsInfoPropertyVerification"), Serializable]
    [Sentence("Statistics", "{PropertyDescription}{Comparison}{Value}")]
    public class DocumentStatisticsInfoPropertyVerification :
        RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Sets only the control tag and interface type; element, expected value and property are
        /// not given here.
        /// </summary>
        public DocumentStatisticsInfoPropertyVerification() :
            base("radrichtextbox", typeof(IRadRichTextBox))
        {
        }

        /// <summary>
        /// The propertyName argument is a path such as "DocumentStatisticsInfo.WordsCount", and it
        /// selects which count GetValueByProperty returns.
        /// </summary>
        public DocumentStatisticsInfoPropertyVerification(
            ArtOfTest.WebAii.Silverlight.FrameworkElement element,
            object value,
            string propertyName,
            string propertyDescription)
            : base("radrichtextbox", element, value, typeof(IRadRichTextBox), propertyName, propertyDescription)
        {
        }

        /// <summary>
        /// IQuickTasks and Sentence attribute implementation
        /// to provide control specific quick tasks
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            // The array is returned in this order: characters, words, lines, paragraphs, pages,
            // sections. Adding a statistic requires a quick task here, a map entry and a switch
            // case.
            return new IQuickTask[] 
            { 
                new DocumentStatisticsInfo.CharactersCountQuickTask()  
                , new DocumentStatisticsInfo.WordsCountQuickTask()
                , new DocumentStatisticsInfo.LinesCountQuickTask()
                , new DocumentStatisticsInfo.ParagraphsCountQuickTask()
                , new DocumentStatisticsInfo.PagesCountQuickTask()
                , new DocumentStatisticsInfo.SectionsCountQuickTask()
            };
        }

        #region Helpers

        protected override void InitializeDescriptionPropertyReference()
        {
            
            // Keys are the labels returned by each quick task's PropertyDescription, and values
            // are the paths tested in GetValueByProperty.
            DescriptionPropertyReference["Characters count"] =
                "DocumentStatisticsInfo.CharactersCount";
            DescriptionPropertyReference["Words count"] =
                "DocumentStatisticsInfo.WordsCount";
            DescriptionPropertyReference["Lines count"] =
                "DocumentStatisticsInfo.LinesCount";
            DescriptionPropertyReference["Paragraphs count"] =
                "DocumentStatisticsInfo.ParagraphsCount";
            DescriptionPropertyReference["Pages count"] =
                "DocumentStatisticsInfo.PagesCount";
            DescriptionPropertyReference["Sections count"] =
                "DocumentStatisticsInfo.SectionsCount";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Determines the property sentence defaults for 
            // this verification, event these defaults are acceptable
            // by base class, we may still need to mark the sentence
            // as IQuickTasks to allow additional user selection.
            DefaultSentenceLoadParameters["PropertyDescription"] =
                "Characters count";
            // Every line writes the same key, so each assignment replaces the one before it and
            // "Sections count" is the value left when this method ends.
            DefaultSentenceLoadParameters["PropertyDescription"] =
                "Words count";
            DefaultSentenceLoadParameters["PropertyDescription"] =
                "Lines count";
            DefaultSentenceLoadParameters["PropertyDescription"] =
                "Paragraphs count";
            DefaultSentenceLoadParameters["PropertyDescription"] =
                "Pages count";
            DefaultSentenceLoadParameters["PropertyDescription"] =
                "Sections count";
        }

        protected override object GetValueByProperty(string name)
        {
            // The wrapper is cast once per call, and each case then reads only the single count it
            // returns.
            IRadRichTextBox editor = ControlElement.CastAs<IRadRichTextBox>();

            switch (name)
            {
                case "DocumentStatisticsInfo.CharactersCount":
                    return editor.GetStatisticsInfo().CharactersCount;
                case "DocumentStatisticsInfo.LinesCount":
                    return editor.GetStatisticsInfo().LinesCount;
                case "DocumentStatisticsInfo.PagesCount":
                    return editor.GetStatisticsInfo().PagesCount;
                case "DocumentStatisticsInfo.ParagraphsCount":
                    return editor.GetStatisticsInfo().ParagraphsCount;
                case "DocumentStatisticsInfo.SectionsCount":
                    return editor.GetStatisticsInfo().SectionsCount;
                case "DocumentStatisticsInfo.WordsCount":
                    return editor.GetStatisticsInfo().WordsCount;

                // Any path not listed here, such as a label passed in place of a path, raises
                // InvalidOperationException with the path in the message.
                default:
                    throw new
                        InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "]."
                        );
            }
        }

        #endregion
    }
}
