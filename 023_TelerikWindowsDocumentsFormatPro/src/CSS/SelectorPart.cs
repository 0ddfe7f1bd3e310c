using System.Collections.Generic;
using System.Text;

namespace Telerik.Windows.Documents.FormatProviders.Html.CSS
{
    /// <summary>
    /// A compound selector such as p, .note, td.first or #main; Child holds the part that must be its direct
    /// child ("ul > li" is one part ul whose Child is li).
    /// </summary>
    public class SelectorPart
    {
        private readonly List<string> classes = new List<string>();

        /// <summary>
        /// The lower-case element name; null when any element matches.
        /// </summary>
        public string ElementName { get; set; }

        /// <summary>
        /// The first class that the part asks for; null when it asks for none.
        /// </summary>
        public string Class
        {
            get { return this.classes.Count > 0 ? this.classes[0] : null; }
        }

        /// <summary>
        /// All classes that the part asks for.
        /// </summary>
        public IList<string> Classes
        {
            get { return this.classes; }
        }

        public string Id { get; set; }

        public SelectorPart Child { get; set; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(this.ElementName ?? (this.classes.Count == 0 && this.Id == null ? "*" : string.Empty));
            if (this.Id != null)
            {
                builder.Append('#').Append(this.Id);
            }

            foreach (string cssClass in this.classes)
            {
                builder.Append('.').Append(cssClass);
            }

            if (this.Child != null)
            {
                builder.Append(" > ").Append(this.Child);
            }

            return builder.ToString();
        }
    }
}
