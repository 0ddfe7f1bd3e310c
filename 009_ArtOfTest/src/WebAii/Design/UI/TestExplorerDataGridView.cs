using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Properties;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    ///Note: This file contains 3 DataGridViewCell types and one DataGridView Type
    ///	Please view their implementations below.
    ///If more cell types are to be added in the future, please add them to this file.

    #region DataGridView For Test Editing
    /// <summary>
    /// DataGridView this is used for displaying the step data for tests in the UI
    /// This class is necessary to override the default copy paste method. 
    /// Without this class, the default method does a copy of the whole cell. 
    /// This class now enables the ability to do a partial cell copy.
    /// ie. if you're editing a cell you can copy part of the text in 
    /// the cell to the clipboard
    ///</summary>
    internal class TestExplorerDataGridView : DataGridView
    {
        #region Constructors
        public TestExplorerDataGridView() : base() { }
        #endregion

        /// <summary>
        /// While a text cell is being edited, only the selected text is copied. With nothing
        /// selected, this returns null so that nothing is copied; every other case falls back to
        /// the whole-cell copy.
        /// </summary>
        public override DataObject GetClipboardContent()
        {
            if (this.CurrentCell != null)
            {
                if (this.CurrentCell.IsInEditMode == true)
                {
                    DataObject result = new DataObject();
                    DataGridViewTextBoxEditingControl editing = this.EditingControl as DataGridViewTextBoxEditingControl;

                    if (editing == null)
                        return base.GetClipboardContent();
                    else
                    {
                        if (editing.SelectedText != string.Empty)
                        {
                            result.SetData(editing.SelectedText);
                            return result;
                        }
                        {
                            return null;
                        }
                    }
                }
                else
                {
                    return base.GetClipboardContent();
                }
            }
            else
            {
                return base.GetClipboardContent();
            }
        }
    }
    #endregion

    #region ContinueOnFailure 16x16 Image column
    /// <summary>
    /// DataGridViewColumn for showing if a step will be continued on failure
    /// </summary>
    internal class ContinueOnFailureImageColumn : DataGridViewImageColumn
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ContinueOnFailureImageColumn()
        {
            // Every cell the column creates is a ContinueOnFailureImageCell; the flag on each
            // cell, not the bound value, picks the image.
            CellTemplate = new ContinueOnFailureImageCell();

            //setting the value type for this column to string
            this.ValueType = typeof(string);
        }
    }

    /// <summary>
    /// DataGridViewCell for row headers that are continued on failure steps 
    /// </summary>
    internal class ContinueOnFailureImageCell : DataGridViewImageCell
    {
        /// <summary>
        /// Image to display for cells that are continued on failure steps 
        /// </summary>
        private static Image continueOnFailureImage;
        /// <summary>
        /// Value for this cell that tells it to paint itself as continued on failure or not
        /// </summary>
        private bool _continueOnFailure;

        /// <summary>
        /// Static constructor that creates the images 
        /// </summary>
        static ContinueOnFailureImageCell()
        {
            continueOnFailureImage = Properties.Resources.continueOnFailure;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ContinueOnFailureImageCell()
        {
            _continueOnFailure = false;
            this.ValueType = typeof(string);
        }

        #region Overriden Methods
        /// <summary>
        /// Overriden method used to paint the correct image in the cell
        /// </summary>
        /// <param name="value"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellStyle"></param>
        /// <param name="valueTypeConverter"></param>
        /// <param name="formattedValueTypeConverter"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // we dont check if we're displaying the ImageCell 10x10 dimensions because
            // if this image cell is not displaying the 10x10 cells for this column then 
            // this method will never get called
            if (_continueOnFailure == true)
            {
                // The formatted value comes from the cell's own flag and ignores the value passed
                // in; returning String.Empty when the flag is off draws no image.
                return continueOnFailureImage;
            }
            else
            {
                return String.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Returns if continue on failure is set on the step for this cell
        /// </summary>
        public bool ContinueOnFailure
        {
            get { return _continueOnFailure; }
            set { _continueOnFailure = value; }
        }

        /// <summary>
        /// Overridden property to always return an empty string
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return String.Empty;
            }
        }
    }
    #endregion

    #region Results 16x16 Image column

    /// <summary>
    /// DataGridViewColumn to display the Result of a step.
    /// </summary>
    internal class ResultsImageColumn : DataGridViewImageColumn
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ResultsImageColumn()
        {
            // Cells take their image from their ResultType property, not from the bound value.
            CellTemplate = new ResultsImageCell();

            // Setting the value type for this column to string
            this.ValueType = typeof(string);
        }
    }

    /// <summary>
    /// DataGridViewCell for showing the result of a step
    /// </summary>
    internal class ResultsImageCell : DataGridViewImageCell
    {
        /// <summary>
        /// NotRun 10x10 image for this cell
        /// </summary>
        private static Image defaultImage;

        /// <summary>
        /// Passed 10x10 image for this cell
        /// </summary>
        private static Image passImage;

        /// <summary>
        /// Failed 10x10 image for this cell
        /// </summary>
        private static Image failImage;

        /// <summary>
        /// Value for this cell that tells it to paint itself depending on the value
        /// </summary>
        private ResultType _resultType;

        /// <summary>
        /// Static constructor that creates the images 
        /// </summary>
        static ResultsImageCell()
        {
            defaultImage = Properties.Resources.NotRun;
            passImage = Properties.Resources.Pass;
            failImage = Properties.Resources.Fail;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ResultsImageCell()
            : base()
        {
            _resultType = ResultType.NotRun;
            this.ValueType = typeof(string);
        }

        #region Overriden Methods
        /// <summary>
        /// Overriden method used to paint the correct image in the cell
        /// </summary>
        /// <param name="value"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellStyle"></param>
        /// <param name="valueTypeConverter"></param>
        /// <param name="formattedValueTypeConverter"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // we dont check if we're displaying the ImageCell 10x10 dimensions because
            // if this image cell is not displaying the 10x10 cells for this column then 
            // this method will never get called
            Image imageToPaint;
            // Any result other than Pass or Fail, including NotRun, shows the default image. The
            // tooltip is set here as well, so it changes only when the cell is formatted.
            switch (_resultType)
            {
                case ResultType.Pass:
                    imageToPaint = passImage;
                    this.ToolTipText = "Passed: No further information is available.";
                    break;
                case ResultType.Fail:
                    imageToPaint = failImage;
                    this.ToolTipText = "Failed: Double-Click here for further information.";
                    break;
                default:
                    imageToPaint = defaultImage;
                    this.ToolTipText = "NotRun: No further information is available.";
                    break;
            }
            return imageToPaint;
        }
        #endregion

        /// <summary>
        /// Gets or sets the ResultType for this column
        /// </summary>
        public ResultType ResultType
        {
            get { return _resultType; }
            set { _resultType = value; }
        }
        /// <summary>
        /// Overridden property to always return an empty string
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return String.Empty;
            }
        }
    }
    #endregion

    #region StepType 16x16 Image column

    /// <summary>
    /// DataGridViewColumn fro showing the type of action done by this step
    /// </summary>
    internal class StepTypeImageColumn : DataGridViewImageColumn
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StepTypeImageColumn()
        {
            CellTemplate = new StepTypeImageCell();

            // Setting the value type for this column to string
            this.ValueType = typeof(string);
        }
    }

    /// <summary>
    /// DataGridViewCell used to display the type of action done by this step
    /// </summary>
    internal class StepTypeImageCell : DataGridViewImageCell
    {
        private static Image verification;
        private static Image action;
        private static Image wait;
        private static Image coded;
        private AutomationDescriptorType _stepType;
        private AutomationStepState _stepState;

        /// <summary>
        /// Static constructor that creates the images 
        /// </summary>
        static StepTypeImageCell()
        {
            verification = Properties.Resources.verificationimage;
            action = Properties.Resources.actionimage;
            // Wait steps reuse the action image, so both look the same in the grid.
            wait = Properties.Resources.actionimage;
            coded = Properties.Resources.codedStep;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public StepTypeImageCell()
        {
            // A new cell gets the enum's zero value as its step type, which may match none of the
            // cases below and so show no image until StepType is set.
            _stepType = default(AutomationDescriptorType);
            _stepState = AutomationStepState.NoCode;
            this.ValueType = typeof(string);
        }

        #region Overriden Methods
        /// <summary>
        /// Overriden method used to paint the correct image in the cell
        /// </summary>
        /// <param name="value"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellStyle"></param>
        /// <param name="valueTypeConverter"></param>
        /// <param name="formattedValueTypeConverter"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // The coded-step state takes precedence over the step type, so a coded step always
            // shows the coded image.
            if (_stepState == AutomationStepState.Coded)
            {
                return coded;
            }

            switch (_stepType)
            {
                case AutomationDescriptorType.Action:
                    return action;
                case AutomationDescriptorType.Verification:
                    return verification;
                case AutomationDescriptorType.Wait:
                    return wait;
                default:
                    // any other step type shows no image
                    return String.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the step state for this cell
        /// </summary>
        public AutomationStepState StepState
        {
            get { return _stepState; }
            set { _stepState = value; }
        }

        /// <summary>
        /// Gets or sets the step type for this cell
        /// </summary>
        public AutomationDescriptorType StepType
        {
            get { return _stepType; }
            set { _stepType = value; }
        }

        /// <summary>
        /// Overridden property to always return an empty string
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return String.Empty;
            }
        }
    }
    #endregion
}
