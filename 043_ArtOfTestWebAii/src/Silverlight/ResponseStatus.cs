/*
 * Status of a response: success, a general error, or an element that was not found.
 */
namespace ArtOfTest.WebAii.Silverlight
{
    public enum ResponseStatus
    {
        OK,
        ERROR,
        ELEMENT_NOT_FOUND
    }
}
