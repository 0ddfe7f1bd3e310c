/*
 * Bundles an array of matches with an error code and an error message.
 */
namespace ArtOfTest.WebAii.ImageProcessing.Structs
{
    public struct FindAllMatchesResult {
        public Match[]  matches;
        public int      errorCode;
        public string   errorMessage;
    }
}
