/*
 * Verifies the Index of a single RadBookItem rather than a property of the whole book, so it binds
 * to the "radbookitem" tag and IRadBookItem. The description "item index" maps to the path
 * "Index". That is also the default sentence description and the only path GetValueByProperty
 * handles. ItemIndexQuickTask builds it with that path, and BookItemTranslator lists this type as
 * the item's sole verification.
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
    /// RadBookItem integer property verification implementation.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadBookItemIntegerPropertyVerification")]
    [Sentence("BookItem Index", "{PropertyDescription}{Comparison}{Value}")]
    public class BookItemIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructors
        /// <summary>
        /// Uses "radbookitem", not "radbook", so it matches the elements BookItemTranslator
        /// locates.
        /// </summary>
        public BookItemIntegerPropertyVerification()
            : base("radbookitem", typeof(IRadBookItem))
        {
        }

        public BookItemIntegerPropertyVerification(FrameworkElement element, object value,
            string propertyName, string propertyDescription)
            : base("radbookitem", element, value, typeof(IRadBookItem), propertyName, propertyDescription)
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
            // Single quick task, whose GetTask passes the path "Index" handled below.
            return new IQuickTask[] { new ItemIndexQuickTask() };
        }

        /// <summary>
        /// initializeDescriptionPropertyReference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // The only mapping: the description "item index" resolves to the path "Index".
            DescriptionPropertyReference["item index"] = "Index";            
        }

        /// <summary>
        /// InitializeDefaultSentenceLoadParameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Default description is the single key defined above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "item index";
        }

        /// <summary>
        /// GetValueByProperty.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected override object GetValueByProperty(string name)
        {
            // Casts to the item interface, so the Index read is the item's own, not the book's
            // left or right page index.
            IRadBookItem targetObj = ControlElement.CastAs<IRadBookItem>();

            #region RadBookItem Properties

            switch (name)
            {
                case "Index":
                    return targetObj.Index;            
            }
            #endregion

            // Any path other than "Index" throws.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
        #endregion
    }
}
