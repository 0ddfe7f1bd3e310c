using System.Collections.Generic;
using System.ComponentModel;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// One find clause of a find expression, shown as a sentence by the SentenceControl: the attribute's name, the
    /// comparison's phrase and the value. Changing the comparison or the value rewrites the clause.
    /// </summary>
    public class FindClauseSentence : INotifyPropertyChanged
    {
        private static readonly FindCompareType[] _compareTypes = new FindCompareType[]
        {
            FindCompareType.Exact, FindCompareType.Contains, FindCompareType.NotContain, FindCompareType.StartsWith,
            FindCompareType.EndsWith, FindCompareType.RegEx, FindCompareType.Exists, FindCompareType.Missing
        };

        private readonly FindClause _findClause;

        public event PropertyChangedEventHandler PropertyChanged;

        public FindClauseSentence(FindClause findClause)
        {
            _findClause = findClause;
        }

        public FindClause FindClause => _findClause;

        public string Name => _findClause.Name;

        /// <summary>
        /// The phrases of the comparisons the sentence offers.
        /// </summary>
        public IEnumerable<string> ComparerOptions
        {
            get
            {
                foreach (FindCompareType type in _compareTypes)
                {
                    yield return (string)FindCompareTypeConverter.FindCompareTypeConverterInstance.ConverItem(type);
                }
            }
        }

        public string Comparer
        {
            get { return (string)FindCompareTypeConverter.FindCompareTypeConverterInstance.ConverItem(_findClause.CompareType); }
            set
            {
                object type = FindCompareTypeConverter.FindCompareTypeConverterInstance.ConvertBack(value, typeof(FindCompareType), null, null);
                if (type is FindCompareType && (FindCompareType)type != _findClause.CompareType)
                {
                    SetClause((FindCompareType)type, _findClause.Value);
                    OnPropertyChanged("Comparer");
                }
            }
        }

        public string Value
        {
            get { return _findClause.Value; }
            set
            {
                if (value != _findClause.Value)
                {
                    SetClause(_findClause.CompareType, value);
                    OnPropertyChanged("Value");
                }
            }
        }

        private void SetClause(FindCompareType type, string value)
        {
            // An exact comparison takes no mark before the value (its mark '=' would be read as part of the value).
            string mark = type == FindCompareType.Exact ? string.Empty : FindClause.GetSpecialCharForCompareType(type).ToString();
            _findClause.Clause = _findClause.Name + "=" + mark + value;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
