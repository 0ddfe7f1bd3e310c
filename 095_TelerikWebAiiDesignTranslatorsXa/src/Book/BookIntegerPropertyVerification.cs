/*
 * Verifies integer properties of a RadBook: the item count and the index of the item on the left
 * or right page. InitializeDescriptionPropertyReference maps each readable description used in the
 * sentence to a property path, and the default sentence starts with "item count".
 * GetValueByProperty switches on that path to read the live value. The three quick tasks returned
 * here build this descriptor with the same three paths, so a new path needs a matching description
 * entry and case label.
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
    /// RadBook integer property verification implementation.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadBookIntegerPropertyVerification")]
    [Sentence("Book Count", "{PropertyDescription}{Comparison}{Value}")]
    public class BookIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors
        public BookIntegerPropertyVerification()
            : base("radbook", typeof(IRadBook))
        {
        }

        public BookIntegerPropertyVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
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
            // One quick task per property path handled in GetValueByProperty.
            return new IQuickTask[]
            {
                new ItemCountQuickTask(), 
                new LeftPageItemIndexQuickTask(), 
                new RightPageItemIndexQuickTask() 
            };
        }

        /// <summary>
        /// InitializeDescriptionPropertyReference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // Each value must equal a case label below: choosing "item count" resolves to
            // "BookItemElements.Count", which returns BookItemElements.Count.
            DescriptionPropertyReference["item count"] = "BookItemElements.Count";
            DescriptionPropertyReference["left page item index"] = "LeftPageItemElement.Index";  
            DescriptionPropertyReference["right page item index"] = "RightPageItemElement.Index"; 
        }

        /// <summary>
        /// InitializeDefaultSentenceLoadParameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default uses a key defined above, so the default sentence resolves to a handled
            // path.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item count";
        }

        /// <summary>
        /// GetValueByProperty.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected override object GetValueByProperty(string name)
        {
            IRadBook targetObj = ControlElement.CastAs<IRadBook>();

            #region RadBook Properties

            switch (name)
            {
                case "BookItemElements.Count":
                    // A book holding six items yields 6.
                    return targetObj.BookItemElements.Count;

                case "LeftPageItemElement.Index":
                    // LeftPageItemElement can be null, so it is read once and checked before Index
                    // is touched.
                    IRadBookItem leftPageItem = targetObj.LeftPageItemElement;
                    // With no left page item, throwing stops the check instead of comparing
                    // against a missing index; LeftPageItemIndexQuickTask tests the same null and
                    // declines to initialize.
                    if (leftPageItem == null)
                    {
                        throw new InvalidOperationException("Invalid Book verification: there is no left page item available!");
                    }
                    return leftPageItem.Index;

                case "RightPageItemElement.Index":
                    // Same guard for the right page, matching RightPageItemIndexQuickTask.
                    IRadBookItem rightPageItem = targetObj.RightPageItemElement;
                    if (rightPageItem == null)
                    {
                        throw new InvalidOperationException("Invalid Book verification: there is no right page item available!");
                    }
                    return rightPageItem.Index;
            }
            #endregion
            // Reached for any path not listed, such as a description key passed instead of its
            // path.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
        #endregion
    }
}
