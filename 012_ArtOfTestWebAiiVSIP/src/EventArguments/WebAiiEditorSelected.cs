/*
 * Event arguments that carry a WebAiiTest, set at construction and exposed read-only through
 * TestInEditing.
 */
using System;

namespace ArtOfTest.WebAiiVSIP.EventArguments
{
    internal class WebAiiEditorSelected : EventArgs
    {
        private WebAiiTest _test;

        internal WebAiiEditorSelected(WebAiiTest test)
        {
            _test = test;
        }

        internal WebAiiTest TestInEditing
        {
            get
            {
                return _test;
            }
        }
    }
}
