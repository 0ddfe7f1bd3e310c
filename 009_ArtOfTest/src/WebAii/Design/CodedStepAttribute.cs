using System;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Marks a method of a test's code-behind class as a coded step. The designer writes it as
    /// [CodedStep(@"description", ConnectToPopup=true, RequiresSilverlight=true)] (see
    /// TestCodeBase.GetAttributeParams); the execution context reads ConnectToPopup to start
    /// tracking new browsers before the test runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class CodedStepAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute with the step's description.
        /// </summary>
        public CodedStepAttribute(string description)
        {
            Description = description;
        }

        /// <summary>
        /// The step's description as shown in the test's step list.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// The step connects to a pop-up window, so new browsers are tracked during the run.
        /// </summary>
        public bool ConnectToPopup { get; set; }

        /// <summary>
        /// The step automates a Silverlight application inside the browser.
        /// </summary>
        public bool RequiresSilverlight { get; set; }
    }
}
