/*
 * Result email attachment formats; NotSet is the zero value, so a default holds it.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    public enum EmailResultAttachmentType
    {
        NotSet,
        Html,
        XML,
        Aiiresult,
        Word,
        Excel,
        Trx
    }
}
