/*
 * Hosts a list of per-attribute editor rows and keeps them in a dictionary keyed by attribute name
 * so they can be found again. Bind fills the list from a set of attributes, and SelectAttributes
 * then checks the ones a locator uses. GetSelectedAttributes reads back the checked rows for a
 * single match type. ClearAttributes and AppendAttribute change the panel children and the
 * dictionary together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for FindParamAttributeCollectionEditor.xaml
    /// </summary>
    internal partial class FindParamAttributeCollectionEditor : UserControl
    {
        /// <summary>
        /// There is one editor per attribute name. Dictionary.Add makes AppendAttribute throw
        /// ArgumentException for a name that is already present.
        /// </summary>
        private Dictionary<string, FindParamAttributeEditor> _attributes;

        public FindParamAttributeCollectionEditor()
        {
            InitializeComponent();

            _attributes = new Dictionary<string, FindParamAttributeEditor>();
        }

        public void ClearAttributes()
        {
            // The panel and the dictionary are cleared together so they stay in step.
            xAttributesList.Children.Clear();
            _attributes.Clear();
        }

        public void Bind(IList<iAttribute> attributes, bool append)
        {
            if (!append)
            {
                // With append set, existing rows are kept, so binding a name that is already shown
                // throws in AppendAttribute.
                ClearAttributes();
            }

            foreach (iAttribute attr in attributes)
            {
                // A copy is bound because the editor's Attribute getter writes the edited value
                // back into its bound object. The copy keeps the caller's attributes unchanged.
                iAttribute clonedAttr = new iAttribute(attr.Name, attr.Value);
                AppendAttribute(
                    clonedAttr, 
                    AttributeMatchType.Exact, 
                    false, 
                    ValidationErrorState.NotSet);
            }
        }

        public void SelectAttributes(
            IList<iAttribute> attributes,
            bool addInErrorOnMissing,
            AttributeMatchType matchType)
        {
            foreach (iAttribute attr in attributes)
            {
                // A known name is checked, takes the given match type, and has its value
                // overwritten by the incoming one.
                if (_attributes.ContainsKey(attr.Name))
                {
                    _attributes[attr.Name].Selected = true;
                    _attributes[attr.Name].MatchType = matchType;
                    _attributes[attr.Name].Value = attr.Value;
                }
                else if (addInErrorOnMissing)
                {
                    // An unknown name is added only on request, already checked and showing the
                    // error image. The caller's attribute object is used directly, not copied.
                    AppendAttribute(
                        attr,
                        matchType,
                        true,
                        ValidationErrorState.Error);
                }
            }
        }

        public List<iAttribute> GetSelectedAttributes(AttributeMatchType matchType)
        {
            List<iAttribute> result = new List<iAttribute>();

            foreach (FindParamAttributeEditor editor in _attributes.Values)
            {
                // Both conditions must hold. For example, a checked row set to Partial is left out
                // when Exact is asked for.
                if (editor.Selected && editor.MatchType == matchType)
                {
                    result.Add(editor.Attribute);
                }
            }

            return result;
        }
        
        /// <summary>
        /// This returns the live dictionary, not a copy. Changes made through it do not touch the
        /// panel children.
        /// </summary>
        public IDictionary<string, FindParamAttributeEditor> AttributeEditors
        {
            get
            {
                return _attributes;
            }
        }

        public void AppendAttribute(
            iAttribute attr,
            AttributeMatchType matchType,
            bool selected,
            ValidationErrorState state)
        {
            FindParamAttributeEditor editor = new FindParamAttributeEditor();
            // The row is bound and given its validation image before it is added to the panel and
            // the dictionary.
            editor.Bind(attr, matchType, selected);
            editor.SetErrorState(state);
            xAttributesList.Children.Add(editor);
            _attributes.Add(attr.Name, editor);
        }
    }
}
