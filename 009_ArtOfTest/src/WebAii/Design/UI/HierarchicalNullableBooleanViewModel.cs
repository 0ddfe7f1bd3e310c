using System.Collections.Generic;
using System.Linq;
using Telerik.TestingFramework;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// A check box value in a tree (the performance chart's servers and their counter channels):
    /// a node with children is true or false when all its children are, and null (mixed)
    /// otherwise; setting it true or false sets all its children. A change of a child is told to
    /// its parent, so the parent's check box follows.
    /// </summary>
    public class HierarchicalNullableBooleanViewModel : ViewModelBase<HierarchicalNullableBooleanViewModel>
    {
        private readonly HierarchicalNullableBooleanViewModel _parent;
        private bool? _value;

        public HierarchicalNullableBooleanViewModel(HierarchicalNullableBooleanViewModel parent, bool? value)
        {
            _parent = parent;
            _value = value;
        }

        public HierarchicalNullableBooleanViewModel Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// The child nodes; may be a deferred query, read again each time the value is.
        /// </summary>
        public IEnumerable<HierarchicalNullableBooleanViewModel> Children { get; set; }

        public bool? Value
        {
            get
            {
                var children = Children == null ? null : Children.ToList();
                if (children == null || children.Count == 0)
                {
                    return _value;
                }
                bool? first = children[0].Value;
                return children.All(c => c.Value == first) ? first : null;
            }
            set
            {
                var children = Children == null ? null : Children.ToList();
                if (children != null && children.Count > 0)
                {
                    // Only true or false go down to the children; a mixed value comes from them.
                    if (value.HasValue)
                    {
                        children.ForEach(c => c.Value = value);
                    }
                }
                else if (_value != value)
                {
                    _value = value;
                    OnValueChanged();
                }
            }
        }

        private void OnValueChanged()
        {
            OnPropertyChanged(() => Value);
            if (_parent != null)
            {
                _parent.OnValueChanged();
            }
        }
    }
}
