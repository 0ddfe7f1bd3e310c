/*
 * Parameterless factory delegate that supplies Newtonsoft.Json serializer settings on demand.
 */
namespace Telerik.TestStudio.Shared.Serialization
{
    using Newtonsoft.Json;

    public delegate JsonSerializerSettings JsonSerializerSettingsDelegate();
}
