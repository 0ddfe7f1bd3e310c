/*
 * Editor for a table verification rule that counts rows or columns. InitParams builds four
 * parameters whose order reads as a phrase: "Number of", rows or columns, a comparison, then a
 * value. Picking rows or columns prefills the value with the target table's current count.
 * InitDescriptor and SaveDescriptor copy between those parameters and a
 * TableVerificationDescriptor, so InitParams has to run first to create them. Validate reports
 * whether the three choosable parameters are set.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Editors
{
    class TableVerificationUI : RuleEditor<TableVerificationDescriptor>
    {
        StaticStringParameter _prefix;
        RuleParameterEditor<TableVerificationType> _type;
        NumberCompareParameter _numCompare;
        RuleParameterEditor<int> _value;

        #region Properties
        public override string ElementTargetsKey
        {
            get { return "table"; }
        }
        #endregion Properties


        #region Public Methods
        
        public override IRuleParameter[] InitParams(ITargetElement target, bool readOnly)
        {
            Element element = target as Element;
            _prefix = new StaticStringParameter("Number of");
            _type = new RuleParameterEditor<TableVerificationType>("rows/columns?");
            _numCompare = new NumberCompareParameter();
            _value = new RuleParameterEditor<int>("value?", true);
            // Prefilling runs on every change of the rows/columns choice and replaces any value
            // entered before it.
            _type.RuleParameterValueChanged += new EventHandler<RuleParameterValueChangedEventArgs<TableVerificationType>>(_type_RuleParameterValueChanged);
            return new IRuleParameter[] { _prefix, _type, _numCompare, _value };
        }

        void _type_RuleParameterValueChanged(object sender, RuleParameterValueChangedEventArgs<TableVerificationType> e)
        {
            // ColumnsCount reads HtmlTable.ColumnCount; any other choice counts the table's Rows.
            if (e.NewWord == TableVerificationType.ColumnsCount)
            {
                _value.SelectedValue = ((Element)TargetElement).As<HtmlTable>().ColumnCount;
            }
            else
            {
                _value.SelectedValue = ((Element)TargetElement).As<HtmlTable>().Rows.Count;
            }
        }

      

        public override void InitDescriptor(TableVerificationDescriptor descriptor)
        {
            _type.SelectedValue = descriptor.TableVerificationType;
            _numCompare.SelectedValue = descriptor.CompareType;
            _value.SelectedValue = descriptor.ExpectedCount;
        }

        /// <summary>
        /// Writes back the three choosable values; the fixed prefix has nothing to save.
        /// </summary>
        public override void SaveDescriptor(ref TableVerificationDescriptor descriptor)
        {
            descriptor.TableVerificationType = _type.SelectedValue;
            descriptor.ExpectedCount = _value.SelectedValue;
            descriptor.CompareType = _numCompare.SelectedValue;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = string.Empty;
            // The fixed prefix is not checked, since it has no value to choose.
            if (!_type.IsSet || !_numCompare.IsSet || !_value.IsSet)
            {
                errorInfo = "One of the parameters is not set";
                return false;
            }

            return true;
        }
        #endregion
    }
}
