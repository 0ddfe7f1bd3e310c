/*
 * Maps an element to the tag-name-plus-index identifier used in messages; a null element gets an
 * empty tag name and index -1.
 */
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Messaging.Process
{
    public static class ElementIdMessageFactory
    {
        public static ElementIdMessage Create(Element element)
        {
            ElementIdMessage msg = null;

            if (element != null)
            {
                msg = new ElementIdMessage(element.TagName, element.TagNameIndex);
            }
            else
            {
                msg = new ElementIdMessage("", -1);
            }

            return msg;
        }
    }
}
