using System;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// Event arguments for when properties on a project Test change.
    /// type="TestBase"
    /// </summary>
    public class TestPropertyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are stored as passed, and the public setters allow any handler to replace
        /// them.
        /// </summary>
        TestBase _test;
        string _property;

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="test"></param>
        /// <param name="property"></param>
        public TestPropertyChangedEventArgs(TestBase test, string property)
        {
            // No null checks are made, so a null test or property name reaches the handlers
            // unchanged.
            _test = test;
            _property = property;
        }
        /// <summary>
        /// The Test that is changed
        /// </summary>
        public TestBase Test
        {
            get { return _test; }
            set { _test = value; }
        }
        /// <summary>
        /// The name of the property on the Test that changed
        /// </summary>
        public string PropertyName
        {
            get { return _property; }
            set { _property = value; }
        }

    }
}
