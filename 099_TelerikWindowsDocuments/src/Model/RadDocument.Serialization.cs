using System.Collections.Generic;
using Telerik.Windows.Documents.Lists;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// What a document read from XAML carries beside its content, made live when its initialization ends
    /// (ISupportInitialize.EndInit): the caption definitions in <see cref="Captions"/>, the list styles and lists in
    /// <see cref="ListStyles"/> and <see cref="Lists"/>, and the variables in <see cref="DocumentVariableList"/>.
    /// The serialization lists are emptied once read, so a second EndInit adds nothing twice.
    /// </summary>
    public partial class RadDocument
    {
        /// <summary>
        /// A loaded caption definition replaces the one of its label (the built-in Figure and Table ones included).
        /// </summary>
        private void RebuildCaptionDefinitions(RadDocument document)
        {
            if (document.Captions == null)
            {
                return;
            }

            foreach (CaptionDefinition caption in document.Captions)
            {
                if (caption != null && !string.IsNullOrEmpty(caption.Label))
                {
                    document.CaptionDefinitions[caption.Label] = caption;
                }
            }

            document.Captions.Clear();
        }

        /// <summary>
        /// The list styles are registered with the list manager under their ids (a taken id gives the style a new
        /// one); each list then becomes a document list of its style, keeping its id unless taken, and the paragraphs
        /// of a list whose id changed follow it.
        /// </summary>
        private void RebuildListsData(RadDocument document)
        {
            Dictionary<int, ListStyle> stylesById = new Dictionary<int, ListStyle>();
            if (document.ListStyles != null)
            {
                foreach (ListStyle listStyle in document.ListStyles)
                {
                    if (listStyle == null)
                    {
                        continue;
                    }

                    int loadedId = listStyle.ID;
                    document.ListManager.RegisterListStyleIfNecessary(listStyle);
                    stylesById[loadedId] = listStyle;
                }

                document.ListStyles.Clear();
            }

            if (document.Lists == null)
            {
                return;
            }

            Dictionary<int, int> oldListIdsToNew = new Dictionary<int, int>();
            foreach (ListSerializationData data in document.Lists)
            {
                if (data == null)
                {
                    continue;
                }

                ListStyle style;
                if (!stylesById.TryGetValue(data.StyleID, out style))
                {
                    style = document.ListManager.GetListStyleById(data.StyleID);
                }

                if (style == null)
                {
                    continue;
                }

                DocumentList list = new DocumentList(style, document, data.ID, data.NewListOnInsert);
                if (list.ID != data.ID)
                {
                    oldListIdsToNew[data.ID] = list.ID;
                }
            }

            document.Lists.Clear();

            if (oldListIdsToNew.Count > 0)
            {
                DocumentList.VisitElement(document, oldListIdsToNew);
            }
        }

        /// <summary>
        /// Each loaded variable is set by name (a later one of the same name wins).
        /// </summary>
        private void RebuildDocumentVariables(RadDocument document)
        {
            if (document.DocumentVariableList == null)
            {
                return;
            }

            foreach (DocumentVariableInfo variable in document.DocumentVariableList)
            {
                if (variable != null && !string.IsNullOrEmpty(variable.Name))
                {
                    document.DocumentVariables[variable.Name] = variable.Value;
                }
            }

            document.DocumentVariableList.Clear();
        }
    }
}
