/*
 * Edits a rule that verifies a select drop-down element, laid out as a sentence: a fixed "Select"
 * word, a selection type, a compare operator and an expected value. InitParams must run first,
 * because it creates every parameter that the other methods read. When the user picks a type, the
 * editor shows either the numeric or the string compare and fills the value from the element's
 * current selection. InitDescriptor loads a saved descriptor into the parameters, Validate checks
 * them, and SaveDescriptor writes them back.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using System.Drawing.Design;
using ArtOfTest.WebAii.Core;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Editors
{
    internal class SelectVerificationUI : RuleEditor<SelectVerificationDescriptor>
    {
        StaticStringParameter _staticPrefix;
        RuleParameterEditor<SelectDropDownType> _selectByType;
        StringCompareParameter _stringCompareType;
        NumberCompareParameter _numCompareType;
        RuleParameterEditor<string> _selectionValue;

        public override string ElementTargetsKey
        {
            get { return "selectElement"; }
        }

        /// <summary>
        /// Builds new parameter objects on every call, replacing any earlier ones, and returns them
        /// in display order; both compare parameters stay hidden until a type is chosen or a
        /// descriptor is loaded.
        /// </summary>
        public override IRuleParameter[] InitParams(ITargetElement target, bool readOnly)
        {
            Element element = target as Element;
            _staticPrefix = new StaticStringParameter("Select");
            _selectByType = new RuleParameterEditor<SelectDropDownType>("type?");
            _stringCompareType = new StringCompareParameter();
            _numCompareType = new NumberCompareParameter();
            _selectionValue = new RuleParameterEditor<string>("value?", true);

            _stringCompareType.Visible = false;
            _numCompareType.Visible = false;

            // This handler switches which compare is visible and fills in the value whenever the
            // selection type changes.
            _selectByType.RuleParameterValueChanged += new EventHandler<RuleParameterValueChangedEventArgs<SelectDropDownType>>(_selectByType_RuleParameterValueChanged);

            return new IRuleParameter[] { _staticPrefix, _selectByType, _stringCompareType, _numCompareType, _selectionValue };

        }

        void _selectByType_RuleParameterValueChanged(object sender, RuleParameterValueChangedEventArgs<SelectDropDownType> e)
        {
            SetSelection(e.NewWord);
        }

        /// <summary>
        /// Shows only the compare that matches the saved type; the other keeps its current
        /// visibility, which is hidden right after InitParams. An index is shown as text, so
        /// SelectionIndex 2 appears as "2".
        /// </summary>
        public override void InitDescriptor(SelectVerificationDescriptor descriptor)
        {
            _selectByType.SelectedValue = descriptor.SelectionType;

            if (descriptor.SelectionType == SelectDropDownType.ByIndex)
            {
                _numCompareType.Visible = true;
                _numCompareType.SelectedValue = descriptor.IndexCompareType;
                _selectionValue.SelectedValue = descriptor.SelectionIndex.ToString();
            }
            else
            {
                _stringCompareType.Visible = true;
                _stringCompareType.SelectedValue = descriptor.ValueTextCompareType;
                _selectionValue.SelectedValue = descriptor.SelectionValue;
            }

        }

        /// <summary>
        /// Both compare types are written whatever the selection type is, but only one of
        /// SelectionIndex or SelectionValue is updated; the other keeps its earlier value.
        /// </summary>
        public override void SaveDescriptor(ref SelectVerificationDescriptor descriptor)
        {
            descriptor.ValueTextCompareType = _stringCompareType.SelectedValue;
            descriptor.IndexCompareType = _numCompareType.SelectedValue;

            descriptor.SelectionType = _selectByType.SelectedValue;

            if (_selectByType.SelectedValue == SelectDropDownType.ByIndex)
            {
                // Validate rejects text that int.TryParse cannot read, so after a passing
                // validation this receives a number; for example "3" gives 3.
                descriptor.SelectionIndex = Convert.ToInt32(_selectionValue.SelectedValue);
            }
            else
            {
                descriptor.SelectionValue = _selectionValue.SelectedValue;
            }
        }

        /// <summary>
        /// Checks run in order: a type must be chosen first; then an index needs the numeric
        /// compare, a value and an integer parse, while any other type needs a value and the string
        /// compare. The first failure sets errorInfo and returns false.
        /// </summary>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;

            if (!_selectByType.IsSet)
            {
                errorInfo = "Please pick a selection type for verification.";
                return false;
            }
            else
            {
                if (_selectByType.SelectedValue == SelectDropDownType.ByIndex)
                {
                    int val = 0;
                    if (!_numCompareType.IsSet || !_selectionValue.IsSet || !int.TryParse(_selectionValue.SelectedValue, out val))
                    {
                        errorInfo = "Please pick an index compare type and a valid index value";
                        return false;
                    }

                }
                else
                {
                    if (!_selectionValue.IsSet || !_stringCompareType.IsSet)
                    {
                        errorInfo = "Please pick a string compare type and the value";
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the live selection through an HtmlSelect wrapper: selectedIndex for an index, the
        /// selected option's text for text, and the selected option's value for any other type.
        /// </summary>
        private void SetSelection(SelectDropDownType type)
        {
            // Any exception, such as a target that cannot be cast to Element, is swallowed. The
            // visibility switch has already run by then, and the value keeps its previous content.
            try
            {
                if (type == SelectDropDownType.ByIndex)
                {
                    _numCompareType.Visible = true;
                    _stringCompareType.Visible = false;
                    _selectionValue.SelectedValue = ((Element)base.TargetElement).As<ArtOfTest.WebAii.Controls.HtmlControls.HtmlSelect>().GetValue<string>("selectedIndex");
                }
                else
                {
                    _numCompareType.Visible = false;
                    _stringCompareType.Visible = true;

                    if (type == SelectDropDownType.ByText)
                    {
                        _selectionValue.SelectedValue = ((Element)base.TargetElement).As<ArtOfTest.WebAii.Controls.HtmlControls.HtmlSelect>().SelectedOption.Text;
                    }
                    else
                    {
                        _selectionValue.SelectedValue = ((Element)base.TargetElement).As<ArtOfTest.WebAii.Controls.HtmlControls.HtmlSelect>().SelectedOption.Value;
                    }
                }
            }
            catch
            {

            }
        }
    }
}
