/*
 * Verifies a double-valued property of a RadBook. FoldSizeWidthQuickTask and
 * FoldSizeHeightQuickTask, the two quick tasks listed here, construct this descriptor with a
 * property path. GetValueByProperty then reads the live value for that path from the control. Only
 * "FoldSize.Width" and "FoldSize.Height" are served, so the strings the quick tasks pass must
 * match these case labels exactly.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Book
{
    /// <summary>
    /// RadBook double property verification implementation.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadBookDoublePropertyVerification")]
    public class BookDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors
        /// <summary>
        /// Parameterless form supplies only the "radbook" tag and the IRadBook type, with no
        /// element, value or property path.
        /// </summary>
        public BookDoublePropertyVerification()
            : base("radbook", typeof(IRadBook))
        {
        }

        public BookDoublePropertyVerification(FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radbook", element, value, typeof(IRadBook), propertyName, propertyDescription)
        {
        }
        #endregion


        #region Functions
        //Methods

        /// <summary>
        /// GetQuickTasks.
        /// </summary>
        /// <returns></returns>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            { 
                new FoldSizeWidthQuickTask(),
                new FoldSizeHeightQuickTask()
            };
        }

        /// <summary>
        /// GetValueByProperty.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected override object GetValueByProperty(string name)
        {
            // The element is cast each time a value is requested, so the width or height comes
            // from the control as it is at that moment.
            IRadBook targetObj = ControlElement.CastAs<IRadBook>();

            #region RadBook Properties

            switch (name)
            {
                case "FoldSize.Width":
                    return targetObj.FoldSize.Width;

                case "FoldSize.Height":
                    return targetObj.FoldSize.Height;
            }
            #endregion

            // Any other path ends here, including a null path or one that differs only in letter
            // case.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
        #endregion
    }
}
