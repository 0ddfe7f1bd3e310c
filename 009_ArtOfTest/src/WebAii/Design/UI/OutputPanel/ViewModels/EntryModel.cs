/*
 * Holds one read-only line of output: its type, message, optional source position and creation
 * time. The time is taken from local DateTime.Now at construction in the "H:mm:ss" format, with no
 * leading zero on the hour. For example, an entry made at 9:05:03 with message "Done" gives
 * Message "9:05:03 'TYPE' > Done", where TYPE is the enum name upper-cased.
 */
using System.ServiceModel;

using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.OutputPanel.ViewModels
{
    public class EntryModel : ViewModelBase
    {
        private readonly EntryType _type;
        private readonly string _message;
        private readonly string _timeCreated;
        private readonly int _line;
        private readonly int _column;

        public string TimeCreated
        {
            get { return _timeCreated; }
        }

        public EntryType Type
        {
            get { return _type; }
        }

        public string MessageText
        {
            get { return _message; }
        }

        public string FilePath
        {
            get { return _filePath; }
        }

        public int Line
        {
            get { return _line; }
        }

        public int Column
        {
            get { return _column; }
        }

        public string Message
        {
            get
            {
                return string.Format("{0} '{1}' > {2}", TimeCreated, Type.ToString().ToUpper(), _message);
            }  
        }

        /// <summary>
        /// Chains to the two-argument constructor first, which sets type, message and time; then
        /// the source position is stored.
        /// </summary>
        public EntryModel(EntryType type, string message, string filePath, int line, int column)
            : this(type, message)
        {
            _filePath = filePath;
            _line = line;
            _column = column;

        }

        /// <summary>
        /// The initializer runs inside the two-argument constructor, because it is the one that
        /// does not chain with this(). Entries without a source file therefore report FilePath as
        /// empty, and Line and Column as 0.
        /// </summary>
        private readonly string _filePath = string.Empty;
        /// <summary>
        /// Ctor for a none source file output entry
        /// </summary>
        public EntryModel(EntryType type, string message)
        {
            _type = type;
            _message = message;
            _timeCreated = System.DateTime.Now.ToString("H:mm:ss");
        }
    }
}
