/*
 * More specific command failure, which the defaulting GetProperty overload also turns into its
 * default value.
 */
namespace ArtOfTest.WebAii.Silverlight
{
    public class NoSuchPropertyException : ExecuteSilverlightCommandException
    {
        public NoSuchPropertyException(string message)
            : base(message)   
        {}
    }
}
