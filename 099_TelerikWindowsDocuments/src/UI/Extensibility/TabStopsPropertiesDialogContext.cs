using System;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a class that holds the information about tab stops which is exchanged with a dialog to edit paragraph tab stops.
    /// </summary>
    public class TabStopsPropertiesDialogContext
    {
        /// <summary>
        /// Gets or sets the paragraph tab stops list.
        /// </summary>
        public IEnumerable<TabStop> ParagraphTabStopsList { get; internal set; }


        /// <summary>
        /// Gets or sets the style tab stops list.
        /// </summary>
        public IEnumerable<TabStop> StyleTabStopsList { get; internal set; }

        /// <summary>
        /// Gets the action which must be used to replace tab stops in the active span.
        /// </summary>
        public Action<IEnumerable<TabStop>, IEnumerable<TabStop>, bool, double> ReplaceTabStopsAndDefaultTabWidth { get; internal set; }

        /// <summary>
        /// Gets the value of default tab width.
        /// </summary>
        public double DefaultTabWidth { get; internal set; }

        /// <summary>
        /// Gets the <see cref="RadRichTextBox"/> owner of the context.
        /// </summary>
        public RadRichTextBox Owner { get; internal set; }

        /// <summary>
        /// Initialize a new instance of the <see cref="TabStopsPropertiesDialogContext"/> class.
        /// </summary>
        /// <param name="tabStopsList">The paragraph tab stops list.</param>
        /// <param name="replaceTabStops">The action which must be used to replace tab stops in the active <see cref="RadDocumentEditor.ParagraphProperties"/>.</param>
        /// <param name="defaultTabWidth">The value of the default tab width.</param>
        /// <param name="owner">The <see cref="RadRichTextBox"/> owner of the context.</param>
        public TabStopsPropertiesDialogContext(IEnumerable<TabStop> tabStopsList, Action<IEnumerable<TabStop>, IEnumerable<TabStop>, bool, double> replaceTabStops, double defaultTabWidth, RadRichTextBox owner)
        {
            // StyleTabStopsList is not set here and stays null until assigned internally.
            this.ParagraphTabStopsList = tabStopsList;
            // The dialog must apply its result through this action; changing the lists on this
            // context alone does not change the document.
            this.ReplaceTabStopsAndDefaultTabWidth = replaceTabStops;
            this.DefaultTabWidth = defaultTabWidth;
            this.Owner = owner;
        }
    }
}
