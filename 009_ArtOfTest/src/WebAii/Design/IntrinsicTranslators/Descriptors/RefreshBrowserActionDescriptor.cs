/*
 * Describes a step that refreshes the browser. When run directly, it calls Refresh on the given
 * Browser; in generated code, it emits the step's description as a comment followed by an
 * ActiveBrowser.Refresh() call. Its friendly description is a fixed text that does not depend on
 * any property.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    class RefreshBrowserActionDescriptor : HtmlActionDescriptor
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public RefreshBrowserActionDescriptor() : base()
        {
        }

        #region Overrides
        /// <summary>
        /// Executes the action by refreshing the browser.
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            browser.Refresh();
        }

        /// <summary>
        /// Converts this instance to code.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(
                    new CodeCommentStatement(CustomOrFriendlyDescription));

            InvokeMethod("ActiveBrowser", "Refresh", GetProjectLanguage());
        }

        public override string FriendlyDescription
        {
            get
            {
         return string.Format("Refresh Browser");
            }
        }

        public override bool DontUseDomState
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Hidden from the property grid and always False.
        /// </summary>
        [Browsable(false)]
        public SearchElementOrderType SearchByImageFirst
        {
            get { return SearchElementOrderType.False; }
        }

        #endregion


    }
}
