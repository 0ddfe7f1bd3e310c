/*
 * Carries what a section columns dialog needs: the owning rich text box, fixed at construction,
 * and the callback that receives the chosen SectionColumnCollection, which code in the same
 * assembly may replace.
 */
using System;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a context passed to the <see cref="ISectionColumnsDialog"/>.
    /// </summary>
    public class SectionColumnsDialogContext
    {
        public RadRichTextBox Owner { get; private set; }

        public Action<SectionColumnCollection> ApplySectionColumnsCallback { get; internal set; }

        public SectionColumnsDialogContext(RadRichTextBox owner, Action<SectionColumnCollection> applySectionColumnsCallback)
        {
            this.Owner = owner;
            this.ApplySectionColumnsCallback = applySectionColumnsCallback;
        }
    }
}
