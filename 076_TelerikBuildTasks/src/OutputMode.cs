/*
 * Provides three shared strategies for writing an XML object relative to a target node. Add
 * appends the object or sets it as an attribute, Replace swaps the target out, and Ignore drops
 * the object. Next gives the mode for the following write, and the two flags are true for every
 * mode except Ignore.
 */
using System.Xml.Linq;

namespace Telerik.BuildTasks
{
    internal abstract class OutputMode
    {
        public static readonly OutputMode Add = new AddMode();
        public static readonly OutputMode Replace = new ReplaceMode();
        public static readonly OutputMode Ignore = new IgnoreMode();

        internal abstract void Output(XObject child, XNode output);

        /// <summary>
        /// Gives the mode for the next write. Only Replace returns something other than itself.
        /// </summary>
        internal virtual OutputMode Next()
        {
            return this;
        }

        internal virtual bool UnsuspendsResources
        {
            get { return true; }
        }

        internal virtual bool PrintsXmlns
        {
            get { return true; }
        }

        private class AddMode : OutputMode
        {
            internal override void Output(XObject child, XNode output)
            {
                XElement element = output as XElement;
                XAttribute attribute = child as XAttribute;

                // An attribute written to an element is set by name, so an existing value is
                // overwritten instead of being added twice. Any other object is appended, and a
                // target that is not an XContainer makes the cast throw.
                if (element != null && attribute != null)
                {
                    element.SetAttributeValue(attribute.Name, attribute.Value);
                }
                else
                {
                    XContainer container = (XContainer)output;
                    container.Add(child);
                }
            }
        }

        private class ReplaceMode : OutputMode
        {
            internal override void Output(XObject child, XNode output)
            {
                output.ReplaceWith(child);
            }

            /// <summary>
            /// After ReplaceWith the target is detached from its parent, and calling ReplaceWith on
            /// a parentless node throws, so later writes switch to Add.
            /// </summary>
            internal override OutputMode Next()
            {
                return OutputMode.Add;
            }
        }

        private class IgnoreMode : OutputMode
        {
            internal override void Output(XObject child, XNode output)
            {
            }

            internal override bool UnsuspendsResources
            {
                get { return false; }
            }

            internal override bool PrintsXmlns
            {
                get { return false; }
            }
        }
    }
}
