using System.Collections.Generic;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;

namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Describes the possible options for track changes.
    /// </summary>
    public class TrackChangesOptions
    {
        private static readonly Color[] RevisionColors = new Color[]
		{
			Colors.Red,
			Colors.Blue,
			Color.FromArgb(255, 128, 0, 173),
			Color.FromArgb(255, 200, 81, 0),
			Color.FromArgb(255, 0, 131, 128),
			Color.FromArgb(255, 128, 0, 0),
			Color.FromArgb(255, 164, 160, 0),
			Color.FromArgb(255, 128, 128, 128),
		};
        private Dictionary<string, Color> userToColorMap;

        /// <summary>
        /// Gets the current author color.
        /// </summary>
        public Color CurrentAuthorColor { get; set; }

        /// <summary>
        /// Gets the options for the insertion revisions.
        /// </summary>
        public StructureRevisionOptions Insert { get; internal set; }

        /// <summary>
        /// Gets the options for the deletion revisions.
        /// </summary>
        public StructureRevisionOptions Delete { get; internal set; }

        /// <summary>
        /// Gets or sets whether to track formatting revisions.
        /// </summary>
        public bool TrackFormatting { get; set; }

        /// <summary>
        /// Gets the options for the formatting revisions.
        /// </summary>
        public StructureRevisionOptions Formatting { get; internal set; }

        /// <summary>
        /// Gets the options for the changed lines revisions.
        /// </summary>
        public ChangedLinesOptions ChangedLinesDecorationColorOptions { get; internal set; }

        /// <summary>
        /// Gets the options for the inserted table rows and cells.
        /// </summary>
        public TableRevisionOptions InsertedCells { get; internal set; }

        /// <summary>
        /// Gets the options for the deleted table rows and cells.
        /// </summary>
        public TableRevisionOptions DeletedCells { get; internal set; }

        /// <summary>
        /// Gets the comments options.
        /// </summary>
        public CommentsOptions Comments { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackChangesOptions"/> class.
        /// </summary>
        public TrackChangesOptions()
        {
            this.CurrentAuthorColor = Colors.Red;

            this.Insert = new StructureRevisionOptions(RevisionDecoration.Underline);
            this.Delete = new StructureRevisionOptions(RevisionDecoration.Strikethrough);

            this.TrackFormatting = true;
            this.Formatting = new StructureRevisionOptions(RevisionDecoration.None);

            this.ChangedLinesDecorationColorOptions = new ChangedLinesOptions(Colors.Black);
			
            // Light blue for inserted cells and light pink for deleted cells, used as backgrounds.
            this.InsertedCells = new TableRevisionOptions(Color.FromArgb(0xFF, 0xBF, 0xDF, 0xFF));
            this.DeletedCells = new TableRevisionOptions(Color.FromArgb(0xFF, 0xFF, 0xBF, 0xDF));

            this.Comments = new CommentsOptions();
        }

        internal void OnUserChanged(UserInfo userInfo)
        {
            this.CurrentAuthorColor = this.GetColorByAuthor(userInfo.Username);
        }

        /// <summary>
        /// Gets the automatically choosen color for the specific user.
        /// </summary>
        /// <param name="authorUserName">Name of the author user.</param>
		public Color GetColorByAuthor(string authorUserName)
        {
            if (this.userToColorMap == null)
            {
                this.userToColorMap = new Dictionary<string, Color>();
            }

            Color color;
            if (!this.userToColorMap.TryGetValue(authorUserName, out color))
            {
                // Each new author takes the next palette entry in order of first request, wrapping
                // after the last. For example, the ninth distinct author gets Red again.
                color = RevisionColors[this.userToColorMap.Keys.Count % TrackChangesOptions.RevisionColors.Length];
                this.userToColorMap[authorUserName] = color;
            }

            return color;
        }

        private bool IsColorOptionEnabled(StructureRevisionOptions options)
        {
            // Colour is applied only together with a decoration, so Formatting, with None, never
            // recolours text.
            if (options.Decoration != RevisionDecoration.None)
            {
                return true;
            }

            return false;
        }

        private bool IsColorOptionEnabled(TableRevisionOptions options)
        {
            return options.IsEnabled;
        }

        private Color GetTextColor(StructureRevisionOptions options, string authorUserName)
        {
            if (options.ColorOptions.IsColorByAuthor)
            {
                return this.GetColorByAuthor(authorUserName);
            }
            else
            {
                return options.ColorOptions.Color;
            }
        }

        private void SetTextProperties(StructureRevisionOptions options, SpanProperties properties, string userName)
        {
            if (this.IsColorOptionEnabled(options))
            {
                properties.ForeColor = this.GetTextColor(options, userName);
            }

            if (options.Decoration == RevisionDecoration.Strikethrough)
            {
                properties.Strikethrough = true;
            }
            else if (options.Decoration == RevisionDecoration.Underline)
            {
                properties.UnderlineDecoration = UnderlineTypes.Line;
            }
        }

        /// <summary>
        /// Sets the revision properties of inserted text.
        /// </summary>
        /// <param name="userName">The name of the user.</param>
        /// <param name="properties">The span properties.</param>
        public void SetInsertedTextProperties(string userName, SpanProperties properties)
        {
            this.SetTextProperties(this.Insert, properties, userName);
        }

        /// <summary>
        /// Sets the revision properties of deleted text.
        /// </summary>
        /// <param name="userName">The name of the user.</param>
        /// <param name="properties">The span properties.</param>
        public void SetDeletedTextProperties(string userName, SpanProperties properties)
        {
            this.SetTextProperties(this.Delete, properties, userName);
        }

        /// <summary>
        /// Gets the option for inserted table color.
        /// </summary>
        public Color? GetTableInsertColor(string authorUserName)
        {
            return this.GetTableColor(this.InsertedCells, authorUserName);
        }

        /// <summary>
        /// Gets the option for deleted table color.
        /// </summary>
        public Color? GetTableDeleteColor(string authorUserName)
        {
            return this.GetTableColor(this.DeletedCells, authorUserName);
        }

        private Color? GetTableColor(TableRevisionOptions options, string authorUserName)
        {
            if (!this.IsColorOptionEnabled(options))
            {
                return null;
            }

            if (options.ColorOptions.IsColorByAuthor)
            {
                // The author colour is lightened for cells so it works as a background behind
                // text.
                return this.GetColorByAuthor(authorUserName).LighterUsingHsl();
            }
            else
            {
                return options.ColorOptions.Color;
            }
        }

        /// <summary>
        /// Gets the option for the display of changed lines color.
        /// </summary>
        public Color? GetChangedLinesColor()
        {
            if (!this.ChangedLinesDecorationColorOptions.IsEnabled)
            {
                return null;
            }

            // A changed-lines bar has no single author, so by-author and automatic both fall back
            // to Black.
            if (this.ChangedLinesDecorationColorOptions.ColorOptions.IsColorByAuthor ||
                this.ChangedLinesDecorationColorOptions.ColorOptions.IsColorAutomatic)
            {
                return Colors.Black;
            }

            return this.ChangedLinesDecorationColorOptions.ColorOptions.Color;
        }
    }
}
