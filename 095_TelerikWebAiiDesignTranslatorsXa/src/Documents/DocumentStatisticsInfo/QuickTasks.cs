/*
 * Supplies six quick tasks, one for each document statistic of a rich text box: characters, words,
 * lines, paragraphs, pages and sections. Every class follows the same sequence. Initialize casts
 * the selected element, reads the current count from GetStatisticsInfo and hands it to the base
 * Initialize as the expected value. GetTask then builds a
 * DocumentStatisticsInfoPropertyVerification from the base's ControlElement and Value, a
 * "DocumentStatisticsInfo.*" property path and the class's label. Each path must match a case in
 * that verification's GetValueByProperty, and each label must match a key in its description map.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Documents.DocumentStatisticsInfo
{
    /// <summary>
    /// DocumentStatisticsInfoPropertyVerification control specific quick tasks implementation
    /// </summary>
    public class LinesCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// The label must equal the "Lines count" key that the verification maps to the LinesCount
        /// path.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "Lines count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Value holds the count captured by Initialize, so the resulting step checks the line
            // count against what the document had when the task was offered.
            return new DocumentStatisticsInfoPropertyVerification
                (ControlElement, Value, "DocumentStatisticsInfo.LinesCount",
                 PropertyDescription);
        }

        /// <summary>
        /// Default Initialization.  
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // A direct cast, so an element of any other type raises InvalidCastException here
            // instead of making the method return false.
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // Reads the count at the moment the quick task is set up; for example, a twelve-line
            // document yields 12, which becomes the default expected value.
            int currValue = element.CastAs<IRadRichTextBox>().GetStatisticsInfo().LinesCount;

            // Stores the tag, element and current count through the base; GetTask later builds its
            // verification from the base's ControlElement and Value.
            Initialize("radrichtextbox", element, currValue);

            // Always returns true once the reads succeed; a failed cast or read surfaces as an
            // exception instead.
            return true;
        }
    }

    /// <summary>
    /// DocumentStatisticsInfoPropertyVerification control specific quick tasks implementation
    /// </summary>
    public class ParagraphsCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// The label must equal the "Paragraphs count" key registered by the verification.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "Paragraphs count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The path string must match the ParagraphsCount case in GetValueByProperty exactly,
            // or the verification throws InvalidOperationException.
            return new DocumentStatisticsInfoPropertyVerification
                (ControlElement, Value, "DocumentStatisticsInfo.ParagraphsCount",
                 PropertyDescription);
        }

        /// <summary>
        /// Default Initialization.  
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // Only ParagraphsCount is taken from the statistics object; the other counts are
            // ignored.
            int currValue = element.CastAs<IRadRichTextBox>().GetStatisticsInfo().ParagraphsCount;

            Initialize("radrichtextbox", element, currValue);

            return true;
        }
    }

    /// <summary>
    /// DocumentStatisticsInfoPropertyVerification control specific quick tasks implementation
    /// </summary>
    public class CharactersCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// The label must equal the "Characters count" key registered by the verification.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "Characters count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Pairs the captured character count with the CharactersCount path.
            return new DocumentStatisticsInfoPropertyVerification
                (ControlElement, Value, "DocumentStatisticsInfo.CharactersCount",
                 PropertyDescription);
        }

        /// <summary>
        /// Default Initialization.  
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // The current character count becomes the expected value; what counts as a character
            // is decided by the control's statistics.
            int currValue = element.CastAs<IRadRichTextBox>().GetStatisticsInfo().CharactersCount;

            Initialize("radrichtextbox", element, currValue);

            return true;
        }
    }

    /// <summary>
    /// DocumentStatisticsInfoPropertyVerification control specific quick tasks implementation
    /// </summary>
    public class WordsCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// The label must equal the "Words count" key registered by the verification.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "Words count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Pairs the captured word count with the WordsCount path.
            return new DocumentStatisticsInfoPropertyVerification
                (ControlElement, Value, "DocumentStatisticsInfo.WordsCount",
                 PropertyDescription);
        }

        /// <summary>
        /// Default Initialization.  
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // For example, a document reporting 250 words makes 250 the default expected value.
            int currValue = element.CastAs<IRadRichTextBox>().GetStatisticsInfo().WordsCount;

            Initialize("radrichtextbox", element, currValue);

            return true;
        }
    }

    /// <summary>
    /// DocumentStatisticsInfoPropertyVerification control specific quick tasks implementation
    /// </summary>
    public class SectionsCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// The label must equal the "Sections count" key registered by the verification.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "Sections count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Pairs the captured section count with the SectionsCount path.
            return new DocumentStatisticsInfoPropertyVerification
                (ControlElement, Value, "DocumentStatisticsInfo.SectionsCount",
                 PropertyDescription);
        }

        /// <summary>
        /// Default Initialization.  
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // Only SectionsCount is read from the statistics object.
            int currValue = element.CastAs<IRadRichTextBox>().GetStatisticsInfo().SectionsCount;

            Initialize("radrichtextbox", element, currValue);

            return true;
        }
    }

    /// <summary>
    /// DocumentStatisticsInfoPropertyVerification control specific quick tasks implementation
    /// </summary>
    public class PagesCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// The label must equal the "Pages count" key registered by the verification.
        /// </summary>
        protected override string PropertyDescription
        {
            get { return "Pages count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Pairs the captured page count with the PagesCount path.
            return new DocumentStatisticsInfoPropertyVerification
                (ControlElement, Value, "DocumentStatisticsInfo.PagesCount",
                 PropertyDescription);
        }

        /// <summary>
        /// Default Initialization.  
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            // The page count is whatever the control's statistics report when the task is
            // initialized.
            int currValue = element.CastAs<IRadRichTextBox>().GetStatisticsInfo().PagesCount;

            Initialize("radrichtextbox", element, currValue);

            return true;
        }
    }
}
