/*
 * Automation-side mirror of a document's statistics object, exposing page, section, word,
 * character, space, paragraph and line counts as integers. Each count lives in the
 * AutomationObject property store under a static AutomationProperty key of type int, and is read
 * with GetProperty and written with SetProperty. The DataMember attributes let the counts travel
 * in serialized form, and GetRealType names the runtime type this object corresponds to.
 */
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Xaml.Documents;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Telerik DocumentStatisticsInfo.
    /// </summary>
    [DataContract]
    public class DocumentStatisticsInfo : AutomationObject<DocumentStatisticsInfo>, IDocumentStatisticsInfo
    {
        /// <summary>
        /// These keys are static and shared by all instances, and each instance stores its own
        /// value under each key. Every key is declared as int.
        /// </summary>
        private static readonly AutomationProperty PagesCountProperty = new AutomationProperty("PagesCount", typeof(int));
        private static readonly AutomationProperty SectionsCountProperty = new AutomationProperty("SectionsCount", typeof(int));
        private static readonly AutomationProperty WordsCountProperty = new AutomationProperty("WordsCount", typeof(int));
        private static readonly AutomationProperty CharactersCountProperty = new AutomationProperty("CharactersCount", typeof(int));
        private static readonly AutomationProperty SpacesCountProperty = new AutomationProperty("SpacesCount", typeof(int));
        private static readonly AutomationProperty ParagraphsCountProperty = new AutomationProperty("ParagraphsCount", typeof(int));
        private static readonly AutomationProperty LinesCountProperty = new AutomationProperty("LinesCount", typeof(int));

        /// <summary>
        /// Because DataMember is on the property, serialization reads and writes the count through
        /// these accessors and therefore through the property store.
        /// </summary>
        [DataMember]
        public int PagesCount
        {
            get
            {
                // The unboxing cast requires the stored value to be a boxed int exactly. A boxed
                // long or double throws InvalidCastException instead of being converted.
                return (int)GetProperty(PagesCountProperty);
            }
            set
            {
                SetProperty(PagesCountProperty, value);
            }
        }

        [DataMember]
        public int SectionsCount
        {
            get
            {
                return (int)GetProperty(SectionsCountProperty);
            }
            set
            {
                SetProperty(SectionsCountProperty, value);
            }
        }

        [DataMember]
        public int WordsCount
        {
            get
            {
                return (int)GetProperty(WordsCountProperty);
            }
            set
            {
                SetProperty(WordsCountProperty, value);
            }
        }

        [DataMember]
        public int CharactersCount
        {
            get
            {
                return (int)GetProperty(CharactersCountProperty);
            }
            set
            {
                SetProperty(CharactersCountProperty, value);
            }
        }

        [DataMember]
        public int SpacesCount
        {
            get
            {
                return (int)GetProperty(SpacesCountProperty);
            }
            set
            {
                SetProperty(SpacesCountProperty, value);
            }
        }

        [DataMember]
        public int ParagraphsCount
        {
            get
            {
                return (int)GetProperty(ParagraphsCountProperty);
            }
            set
            {
                SetProperty(ParagraphsCountProperty, value);
            }
        }
        [DataMember]
        public int LinesCount
        {
            get
            {
                return (int)GetProperty(LinesCountProperty);
            }
            set
            {
                SetProperty(LinesCountProperty, value);
            }
        }

        /// <summary>
        /// This is an assembly-qualified name made of type, assembly, culture and public key token,
        /// with no version part.
        /// </summary>
        override public string GetRealType()
        {
            return "Telerik.Windows.Documents.Model.DocumentStatisticsInfo, Telerik.Windows.Documents, Culture=neutral, PublicKeyToken=5803cfa389c90ce7";
        }
	}
}
