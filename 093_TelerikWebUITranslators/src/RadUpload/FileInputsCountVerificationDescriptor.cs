/*
 * Checks how many file inputs a RadUpload control has, using Is or IsNot logic, at run time and in
 * generated code. The constructor stores the expected count and registers the upload control type.
 * Verify counts InputFiles on the live control and throws a VerificationException on a mismatch,
 * and ToCode emits an assertion on InputFiles.Count. FileInputsCount is serialized and
 * data-driven, and GetQuickTasks links back to InputFileCountQuickTask.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadUpload
{
    /// <summary>
    /// Verifies the preset number of file inputs.
    /// </summary>
    [Serializable]
    [DataContract(Name = "FileInputsCountVerificationDescriptor")]
    public class FileInputsCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
		/// <summary>
		/// Initializes a new instance of the FileInputsCountVerificationDescriptor class.
		/// </summary>
		public FileInputsCountVerificationDescriptor()
        {
        }

        /// <summary>
        /// Only the expected count is taken here; IsOrIsNot is not set.
        /// </summary>
        public FileInputsCountVerificationDescriptor(Element upload, int count)
            : base(upload)
        {
            inputCount = count;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadUploadHtmlControl));;
        }

        /// <summary>
        /// Represents the current number of file inputs, provided by the Verification Descriptor.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name="FileInputsCount")]
        [ArtOfTest.WebAii.Design.Extensibility.DataDriven]
        [Description("Returns the current number of file inputs of the RadUpload control.")]
        public int FileInputsCount
        {
            get
            {
                return inputCount;
            }
            set
            {
                inputCount = value;
                OnPropertyChanged("FileInputsCount");
            }
        }

        #region Protected properties
        protected override string Description
        {
            get
            {
                // For example, IsNot with a count of 3 gives "file inputs count is not 3 ".
                return string.Format("file inputs count {0} {1} ",
                    (IsOrIsNot == SimpleBooleanLogic.Is)? "is" : "is not", inputCount);
            }
        }
        #endregion

        #region VerificationDescriptor Implementation
        public override void Verify(Browser targetBrowser)
        {
            RadUploadHtmlControl radUpload = ControlElement.As<RadUploadHtmlControl>();
            int currentInputCount = radUpload.InputFiles.Count;

            // Is fails when the counts differ and IsNot fails when they are equal. For example,
            // IsNot 2 with two inputs throws with expected "not 2" and actual "2".
            if ((IsOrIsNot == SimpleBooleanLogic.Is) ? (currentInputCount != FileInputsCount) : (currentInputCount == FileInputsCount))
            {
                string expectedValue = (IsOrIsNot == SimpleBooleanLogic.Is)? FileInputsCount.ToString() : "not "+FileInputsCount;
                string message = "upload input files verification failed";
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(targetBrowser, this, message, expectedValue, currentInputCount.ToString());
            }

        }
        #endregion
        #region CodeModelProvider Implementation
        public override void ToCode()
        {
            string movementType = "upload input files verification failed";
            // The property path "InputFiles.Count" is the same one Verify reads, and the last
            // argument is true for Is.
            ToCode(movementType, typeof(RadUploadHtmlControl), "InputFiles.Count", FileInputsCount, IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion

        #region IVerificationProvider Implementation
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new InputFileCountQuickTask() };
        }
        #endregion

        #region Private fields

        /// <summary>
        /// Backing store for FileInputsCount, set by the constructor or by the property setter.
        /// </summary>
        private int inputCount;

        #endregion
    }
}
