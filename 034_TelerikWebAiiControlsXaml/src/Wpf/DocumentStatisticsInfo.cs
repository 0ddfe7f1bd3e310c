namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml.Documents;

    /// <summary>
    /// Each count is stored through an AutomationProperty rather than a field. Every property name
    /// string must match the member name used by the application type.
    /// </summary>
    [DataContract]
    public class DocumentStatisticsInfo : AutomationObject<DocumentStatisticsInfo>, IDocumentStatisticsInfo
    {
        #region Constants
        /// <summary>
        /// AutomationProperty for <see cref="PagesCount"/>
        /// </summary>
        private static readonly AutomationProperty PagesCountProperty = new AutomationProperty("PagesCount", typeof(int));

        /// <summary>
        /// AutomationProperty for <see cref="SectionsCount"/>
        /// </summary>
        private static readonly AutomationProperty SectionsCountProperty = new AutomationProperty("SectionsCount", typeof(int));

        /// <summary>
        /// AutomationProperty for <see cref="WordsCount"/>
        /// </summary>
        private static readonly AutomationProperty WordsCountProperty = new AutomationProperty("WordsCount", typeof(int));

        /// <summary>
        /// AutomationProperty for <see cref="CharactersCount"/>
        /// </summary>
        private static readonly AutomationProperty CharactersCountProperty = new AutomationProperty("CharactersCount", typeof(int));

        /// <summary>
        /// AutomationProperty for <see cref="SpacesCount"/>
        /// </summary>
        private static readonly AutomationProperty SpacesCountProperty = new AutomationProperty("SpacesCount", typeof(int));

        /// <summary>
        /// AutomationProperty for <see cref="ParagraphsCount"/>
        /// </summary>
        private static readonly AutomationProperty ParagraphsCountProperty = new AutomationProperty("ParagraphsCount", typeof(int));

        /// <summary>
        /// AutomationProperty for <see cref="LinesCount"/>
        /// </summary>
        private static readonly AutomationProperty LinesCountProperty = new AutomationProperty("LinesCount", typeof(int));

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the pages count.
        /// </summary>
        /// <value>The pages count.</value>
        [DataMember]
        public int PagesCount
        {
            get
            {
                // The unboxing cast requires the stored value to be a boxed int. A null or any
                // other type throws at this point instead of returning zero.
                return (int)this.GetProperty(PagesCountProperty);
            }

            set
            {
                // Writes go through the automation store, so the data contract members and
                // automation reads see the same value.
                this.SetProperty(PagesCountProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the sections count.
        /// </summary>
        /// <value>The sections count.</value>
        [DataMember]
        public int SectionsCount
        {
            get
            {
                // Same unboxing rule as PagesCount: a missing or non-int value throws.
                return (int)this.GetProperty(SectionsCountProperty);
            }

            set
            {
                this.SetProperty(SectionsCountProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the words count.
        /// </summary>
        /// <value>The words count.</value>
        [DataMember]
        public int WordsCount
        {
            get
            {
                // The count is not checked here, so a negative or stale value passes through
                // unchanged.
                return (int)this.GetProperty(WordsCountProperty);
            }

            set
            {
                this.SetProperty(WordsCountProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the characters count.
        /// </summary>
        /// <value>The characters count.</value>
        [DataMember]
        public int CharactersCount
        {
            get
            {
                // Characters and spaces are read separately, so no relation between them is
                // enforced here.
                return (int)this.GetProperty(CharactersCountProperty);
            }

            set
            {
                this.SetProperty(CharactersCountProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the spaces count.
        /// </summary>
        /// <value>The spaces count.</value>
        [DataMember]
        public int SpacesCount
        {
            get
            {
                return (int)this.GetProperty(SpacesCountProperty);
            }

            set
            {
                this.SetProperty(SpacesCountProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the paragraphs count.
        /// </summary>
        /// <value>The paragraphs count.</value>
        [DataMember]
        public int ParagraphsCount
        {
            get
            {
                return (int)this.GetProperty(ParagraphsCountProperty);
            }

            set
            {
                this.SetProperty(ParagraphsCountProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the lines count.
        /// </summary>
        /// <value>The lines count.</value>
        [DataMember]
        public int LinesCount
        {
            get
            {
                return (int)this.GetProperty(LinesCountProperty);
            }

            set
            {
                this.SetProperty(LinesCountProperty, value);
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Returns the real type name that is used by ArtOfTest.WebAii
        /// framework when performing tasks like converting strings to types. 
        /// </summary>
        /// <returns>Real Type Name.</returns>
        public override string GetRealType()
        {
            // This is an assembly-qualified name: type, assembly, culture and public key token. It
            // must match the application's type exactly, or values cannot be mapped to it. Keep it
            // in step with any rename or re-signing of that assembly.
            return "Telerik.Windows.Documents.Model.DocumentStatisticsInfo, Telerik.Windows.Documents, Culture=neutral, PublicKeyToken=5803cfa389c90ce7";
        }
        #endregion
    }
}
