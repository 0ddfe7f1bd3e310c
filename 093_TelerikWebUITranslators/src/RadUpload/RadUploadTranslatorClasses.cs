/*
 * Verifies two integer settings of a RadUpload: the initial number of file inputs and the maximum
 * file count. Each descriptor keeps its expected number in a data-driven property that raises
 * OnPropertyChanged. Verify reads the matching property from the live RadUploadHtmlControl: with
 * Is the values must be equal, and with IsNot they must differ. ToCode passes the same property
 * name with the expected number and the Is flag, and each descriptor offers one quick task.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadUpload
{
    [Serializable]
    [DataContract(Name = "InitialFileInputsCountVerificationDescriptor")]
    public class InitialFileInputsCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The expected initial file input count, exposed as InitialFileInputsCount.
        /// </summary>
        private int inputCount;

        /// <summary>
        /// Leaves inputCount at 0 and registers no target control type.
        /// </summary>
        public InitialFileInputsCountVerificationDescriptor()
        {
            
        }

        /// <summary>
        /// Sets the expected count and registers RadUploadHtmlControl under ControlName; IsOrIsNot
        /// is left as the base class sets it.
        /// </summary>
        public InitialFileInputsCountVerificationDescriptor(Element upload, int count)
            : base(upload)
        {
            this.inputCount = count;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadUploadHtmlControl));
        }

        [Description("Get or set the initial file inputs count of the RadUpload control.")]
        [Category("Behavior")]
        [DataMember(Name = "InitialFileInputsCount")]
        [DataDriven]
        public int InitialFileInputsCount
        {
            get { return inputCount; }
            set { inputCount = value; 
                OnPropertyChanged("InitialFileInputsCount");}
        }

        protected override string Description
        {
            get 
            {
                // For example, IsNot with 2 gives text that begins 'initial file inputs count is
                // not 2'.
                return string.Format("initial file inputs count {0} {1} ", 
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",inputCount);
            }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadUploadHtmlControl upload = ControlElement.As<RadUploadHtmlControl>();
            int actualCount = upload.InitialFileInputsCount;
            // Is fails on any difference and IsNot fails on equality. For example, Is with 1
            // expected against 3 rendered inputs throws with expected '1' and actual '3'.
            if (
                ((IsOrIsNot == SimpleBooleanLogic.Is) && 
                (actualCount != InitialFileInputsCount)) ||
                ((IsOrIsNot == SimpleBooleanLogic.IsNot) &&
                (actualCount == InitialFileInputsCount)))
            {
                // IsNot checks report the expectation as 'not N', such as 'not 1'.
                string expectedValue = IsOrIsNot == SimpleBooleanLogic.Is ? InitialFileInputsCount.ToString() : "not " + InitialFileInputsCount;
                throw new VerificationException(targetBrowser, this,
                                                string.Format("upload verification failed"),
                                                expectedValue, actualCount.ToString());
            }
        }

        public override void ToCode()
        {
            string message = "upload verification failed";
            // The property name 'InitialFileInputsCount' must match the one Verify reads on the
            // control.
            ToCode(message, typeof (RadUploadHtmlControl), "InitialFileInputsCount",InitialFileInputsCount,IsOrIsNot==SimpleBooleanLogic.Is);
        }

        #region IQuickTask methods
        /// <summary>
        /// Offers one quick task, InitialFileCountQuickTask.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new InitialFileCountQuickTask()};
        }
        #endregion
    }

    /// <summary>
    /// Applies the same Is/IsNot integer check as above to the control's MaxFileCount.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MaxFileCountVerificationDescriptor")]
    public class MaxFileCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The expected maximum file count, exposed as MaxFileCount.
        /// </summary>
        private int inputCount;

        /// <summary>
        /// Leaves inputCount at 0 and registers no target control type.
        /// </summary>
        public MaxFileCountVerificationDescriptor()
        {
            
        }

        public MaxFileCountVerificationDescriptor(Element upload, int count)
            : base(upload)
        {
            this.inputCount = count;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadUploadHtmlControl));
        }

        [Description("Returns the max file count of the Upload.")]
        [Category("Behavior")]
        [DataMember(Name = "MaxFileCount")]
        [DataDriven]
        public int MaxFileCount
        {
            get { return inputCount; }
            set { inputCount = value; OnPropertyChanged("MaxFileCount"); }
        }

        protected override string Description
        {
            get
            {
                // For example, Is with 5 gives "max file count is '5'".
                return string.Format("max file count {0} '{1}'", 
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",inputCount);
            }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadUploadHtmlControl upload = ControlElement.As<RadUploadHtmlControl>();
            int actualCount = upload.MaxFileCount;
            // For example, IsNot with 5 against a control reporting 5 throws with expected 'not 5'
            // and actual '5'.
            if (
                ((IsOrIsNot == SimpleBooleanLogic.Is) &&
                (actualCount != MaxFileCount)) ||
                ((IsOrIsNot == SimpleBooleanLogic.IsNot) &&
                (actualCount == MaxFileCount)))
            {
                string expectedValue =IsOrIsNot == SimpleBooleanLogic.Is ? MaxFileCount.ToString():"not "+ MaxFileCount;
                throw new VerificationException(targetBrowser, this,
                                                "upload max file count verification failed",
                                                expectedValue, actualCount.ToString());
            }
        }

        public override void ToCode()
        {
            string message = "upload max file count verification failed";
            // 'MaxFileCount' must stay the property Verify reads.
            ToCode(message, typeof(RadUploadHtmlControl), "MaxFileCount", MaxFileCount, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #region IQuickTask methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new MaxFileCountQuickTask()};
        }
        #endregion
    }
}
