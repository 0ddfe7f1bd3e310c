/*
 * Checks one boolean state of a RadBook, whether keyboard navigation is enabled, as an is/is-not
 * verification. IsKeyboardNavigationEnabledQuickTask builds it with the path
 * "IsKeyboardNavigationEnabled" plus a description start and a property description.
 * GetValueByProperty returns the live bool for that path, and no other path is handled.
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
    /// RadBook is/is not verification implementation.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadBookIsOrIsNotVerification")]
    public class BookIsOrIsNotVerification : RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        #region Constructors
        public BookIsOrIsNotVerification()
            : base("radbook", typeof(IRadBook)) {}

        /// <summary>
        /// descriptionStart and propertyDescription go straight to the base, e.g. "keyboard
        /// navigation" and "enabled" from the quick task.
        /// </summary>
        public BookIsOrIsNotVerification(FrameworkElement element, object value, string propertyName,
            string descriptionStart, string propertyDescription)
            : base("radbook", element, value, typeof(IRadBook), propertyName, descriptionStart,
                propertyDescription) { }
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
                new IsKeyboardNavigationEnabledQuickTask()                
            };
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
                case "IsKeyboardNavigationEnabled": 
                    // Returns a boxed bool read from the control at call time.
                    return targetObj.IsKeyboardNavigationEnabled;             
                
            }
            #endregion

            // Any other name throws, so new boolean checks need their own case here.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }
        #endregion
    }
}
