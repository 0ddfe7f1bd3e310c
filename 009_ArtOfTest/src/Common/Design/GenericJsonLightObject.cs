namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// A value of a light (partly read) object kept as its JSON text and decoded when asked for.
    /// </summary>
    public class GenericJsonLightObject
    {
        private readonly string _json;

        public GenericJsonLightObject(string json)
        {
            _json = json;
        }

        public T GetObject<T>()
        {
            return new SerializerService().DeserializeFromJSON<T>(_json, false);
        }

        public override string ToString()
        {
            return _json;
        }
    }
}
