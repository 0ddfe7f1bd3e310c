/*
 * Loads the CDP assembly at run time and creates two of its types through reflection, so callers
 * get an IBrowserManager or a Browser without a compile-time reference to that assembly.
 * LoadAssembly keeps one Lazy per assembly name, so each name is resolved at most once per
 * process, and a null result or a thrown exception is cached as well. CreateTypeFromCDPAssembly
 * keeps one compiled constructor delegate per type name, and builds it from GetMatchingConstructor
 * and GetCreator on the first call only.
 */
using ArtOfTest.Common;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ArtOfTest.WebAii.Core
{
    internal static class AssemblyLoader
    {
        /// <summary>
        /// Signature of the compiled constructor delegates: the constructor arguments arrive as one
        /// object array.
        /// </summary>
        private delegate object ObjectCreator(params object[] args);

        /// <summary>
        /// GetOrAdd may build more than one Lazy when threads race, but only the stored one is read
        /// through Value, so the load itself runs once per name.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Lazy<Assembly>> loadedAssemblies =
            new ConcurrentDictionary<string, Lazy<Assembly>>();

        /// <summary>
        /// Keyed by type name only, so the constructor picked for a type depends on the argument
        /// types of its first creation call.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Lazy<ObjectCreator>> typeCreators =
            new ConcurrentDictionary<string, Lazy<ObjectCreator>>();

        private const string CDPAssemblyName = "Telerik.TestingFramework.CDP";

        private const string CDPBrowserManagerTypeName = "Telerik.TestingFramework.CDP.CDPBrowserManager";
        private const string HeadlessBrowserTypeName = "Telerik.TestingFramework.CDP.HeadlessBrowser";

        private static Assembly LoadAssembly(string assemblyName)
        {
            return loadedAssemblies.GetOrAdd(assemblyName, name => new Lazy<Assembly>(() =>
            {
                Assembly loadedAssembly = null;

                try
                {
                    loadedAssembly = Assembly.Load(assemblyName);
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex, @"Failed to automatically load '{0}.dll'.", name);
                }

                // Reached when Assembly.Load threw or gave nothing; the file is then looked up as
                // name + ".dll" in RegistryConstants.BinPath.
                if (loadedAssembly == null)
                {
                    TraceInfo.TestStudio.WriteLine(@"Trying to manually load '{0}.dll' from the bin folder.", name);
                    loadedAssembly = Assembly.LoadFrom(System.IO.Path.Combine(RegistryConstants.BinPath, name + ".dll"));
                }

                if (loadedAssembly == null)
                {
                    TraceInfo.Error.WriteLine(@"The assembly '{0}.dll' could not be loaded.", name);
                    return null;
                }

                var loadedAssemblyVersion = loadedAssembly.GetName().Version;
                var managementAssemblyVersion = Assembly.GetAssembly(typeof(Manager)).GetName().Version;

                // Only major and minor must match the assembly that defines Manager: loaded 3.1.5
                // against 3.1.9 is accepted, while 3.2.0 is rejected and cached as null.
                if (loadedAssemblyVersion.Major != managementAssemblyVersion.Major ||
                    loadedAssemblyVersion.Minor != managementAssemblyVersion.Minor)
                {
                    TraceInfo.Error.WriteLine(@"You are trying to load a '{0}.dll' assembly which is incompatible with your version of Test Studio.", name);
                    return null;
                }

                return loadedAssembly;
            })).Value;
        }

        /// <summary>
        /// Returns null when the assembly is unavailable or the lookup throws;
        /// Assembly.GetType(string) also returns null for a name it does not find.
        /// </summary>
        private static Type GetTypeFromCDPAssembly(string typeName)
        {
            var cdpAssembly = LoadAssembly(CDPAssemblyName);

            if (cdpAssembly != null)
            {
                try
                {
                    return cdpAssembly.GetType(typeName);
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex,
                        $@"Failed to load {typeName} type from Telerik.TestingFramework.CDP.");
                }
            }

            return null;
        }

        private static object CreateTypeFromCDPAssembly(string typeName, params object[] args)
        {
            // Later calls with the same type name reuse this delegate even when their arguments
            // differ; an argument that cannot be converted to the first constructor's parameter
            // type then fails inside the cast.
            var objectCreator = typeCreators.GetOrAdd(typeName, name => new Lazy<ObjectCreator>(() =>
            {
                Type foundType = GetTypeFromCDPAssembly(typeName);

                if (foundType != null)
                {
                    return GetCreator(GetMatchingConstructor(foundType, args));
                }

                throw new InvalidOperationException(
                    $@"Failed to instantiate {typeName} type from Telerik.TestingFramework.CDP.");
            })).Value;

            return objectCreator(args);
        }

        /// <summary>
        /// Returns the first declared constructor, public or not, whose parameter count equals
        /// args.Length and whose parameters each accept the matching non-null argument; a null
        /// argument matches any parameter, so ("x", null) fits a (string, Uri) constructor.
        /// </summary>
        private static ConstructorInfo GetMatchingConstructor(Type type, object[] args)
        {
            foreach (var ctor in type.GetTypeInfo().DeclaredConstructors)
            {
                var parameters = ctor.GetParameters();

                if (parameters.Length == args.Length)
                {
                    bool isValid = true;
                    var idx = 0;
                    foreach (var param in parameters)
                    {
                        var arg = args[idx];
                        if (arg != null && !param.ParameterType.IsAssignableFrom(arg.GetType()))
                        {
                            isValid = false;
                            break;
                        }

                        ++idx;
                    }

                    if (isValid)
                        return ctor;
                }
            }

            return null;
        }

        /// <summary>
        /// Compiles args =&gt; new T((P0)args[0], (P1)args[1], ...) for the given constructor,
        /// which avoids reflection cost on each later creation.
        /// </summary>
        private static ObjectCreator GetCreator(ConstructorInfo ctor)
        {
            var ctorParameters = ctor.GetParameters();

            ParameterExpression argsExp = Expression.Parameter(typeof(object[]), "args");

            Expression[] argsExpressions = new Expression[ctorParameters.Length];

            for (int i = 0; i < ctorParameters.Length; i++)
            {
                ConstantExpression oneIndex = Expression.Constant(i);
                Type argumentI = ctorParameters[i].ParameterType;
                // Convert unboxes value-type parameters, so a null entry for such a parameter
                // throws when the delegate runs.
                UnaryExpression arrayAccess = Expression.Convert(Expression.ArrayIndex(argsExp, oneIndex), argumentI);
                argsExpressions[i] = arrayAccess;
            }

            NewExpression newDateExpression = Expression.New(ctor, argsExpressions);

            var createNewObject =
                (ObjectCreator)Expression.Lambda(typeof(ObjectCreator), newDateExpression, argsExp).Compile();

            return createNewObject;
        }

        public static IBrowserManager CreateCDPBrowserManager()
        {
            // Calls with no arguments, so only a parameterless constructor can match; the as cast
            // yields null if the object is not an IBrowserManager.
            return CreateTypeFromCDPAssembly(CDPBrowserManagerTypeName) as IBrowserManager;
        }

        public static Browser CreateHeadlessBrowser(params object[] args)
        {
            return CreateTypeFromCDPAssembly(HeadlessBrowserTypeName, args) as Browser;
        }
    }
}
