using System;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    /// <summary>
    /// The outcome of checking a recorded element against the current page: whether the check
    /// raised a problem, its text, and the page it was checked on.
    /// </summary>
    internal class ElementValidatedEventArgs : EventArgs
    {
        public bool Result { get; private set; }
        public string ErrorString { get; private set; }
        public PageUri CurrentPage { get; private set; }

        public ElementValidatedEventArgs(bool result, string errorString, PageUri currentPage)
        {
            this.Result = result;
            this.ErrorString = errorString;
            this.CurrentPage = currentPage;
        }
    }
}
