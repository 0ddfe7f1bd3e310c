namespace Telerik.JustMock.Portable.ProxyGenerator.WinRT
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Mono.Cecil;

    /// <summary>
    /// Maps Windows Runtime types to the .NET types that managed code sees in their place, such as
    /// IVector`1 to IList`1. Any other type is returned as the same instance.
    /// </summary>
    internal static class WinrtProjection
    {
        private static readonly Dictionary<string, Type> projections = new Dictionary<string, Type>
        {
            { "Windows.Foundation.Collections.IIterable`1", typeof(IEnumerable<>) },
            { "Windows.Foundation.Collections.IIterator`1", typeof(IEnumerator<>) },
            { "Windows.Foundation.Collections.IVector`1", typeof(IList<>) },
            { "Windows.Foundation.Collections.IVectorView`1", typeof(IReadOnlyList<>) },
            { "Windows.Foundation.Collections.IMap`2", typeof(IDictionary<,>) },
            { "Windows.Foundation.Collections.IMapView`2", typeof(IReadOnlyDictionary<,>) },
            { "Windows.Foundation.Collections.IKeyValuePair`2", typeof(KeyValuePair<,>) },
            { "Windows.Foundation.IClosable", typeof(IDisposable) },
            { "Windows.Foundation.IReference`1", typeof(Nullable<>) },
            { "Windows.Foundation.DateTime", typeof(DateTimeOffset) },
            { "Windows.Foundation.TimeSpan", typeof(TimeSpan) },
            { "Windows.Foundation.Uri", typeof(Uri) },
            { "Windows.Foundation.EventHandler`1", typeof(EventHandler<>) },
        };

        internal static TypeReference ProjectType(ModuleDefinition module, TypeReference type)
        {
            var genericInstance = type as GenericInstanceType;
            var elementType = genericInstance != null ? genericInstance.ElementType : type;

            Type projected;
            if (!IsWindowsRuntime(elementType) || !projections.TryGetValue(elementType.FullName, out projected))
                return type;

            var projectedRef = module.Import(projected);
            if (genericInstance == null)
                return projectedRef;

            var result = new GenericInstanceType(projectedRef);
            foreach (var arg in genericInstance.GenericArguments)
                result.GenericArguments.Add(ProjectType(module, arg));
            return result;
        }

        private static bool IsWindowsRuntime(TypeReference type)
        {
            var scope = type.Scope as AssemblyNameReference;
            if (scope != null)
                return scope.IsWindowsRuntime;
            var def = type as TypeDefinition;
            return def != null && def.Module.Assembly != null && def.Module.Assembly.Name.IsWindowsRuntime;
        }
    }
}
