/*
 * Emits trimmed text and drops whitespace-only text, reporting any text node as consumed and other
 * input as not handled.
 */
using System;
using System.Xml.Linq;

namespace Telerik.BuildTasks.XmlLinq
{
    internal class TextProcessor : Processor<XObject>
    {
        protected internal override bool Process(XObject input, XNode output)
        {
            var textInput = input as XText;
            if (textInput != null)
            {
                var value = textInput.Value;
                if (!String.IsNullOrWhiteSpace(value))
                {
                    // For example "\n  Hello  " becomes "Hello". CDATA input also matches, since
                    // XCData derives from XText, and it is written as plain text.
                    var newValue = value.Trim();
                    var newText = new XText(newValue);
                    Context.Output(newText, output);
                }

                return true;
            }

            return false;
        }
    }
}
