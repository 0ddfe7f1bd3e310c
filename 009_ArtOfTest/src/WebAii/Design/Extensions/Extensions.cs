namespace ArtOfTest.WebAii.Design.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// Extension method to perform a cast of a given instance to the given
        /// type. This cast will also work on the 'this' inside member.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T As<T>(this object obj)
        {
            // A plain cast, so a wrong type throws InvalidCastException and a null reaching a
            // value type throws NullReferenceException.
            return (T)obj;
        }
    }
}
