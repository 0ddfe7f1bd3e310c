/*
 * Mono.Cecil helpers used while emitting proxy types into a module: importing types and generic
 * parameters, choosing unique member names, deciding which methods and types a derived proxy can
 * see or override, and building delegate types for callbacks. Three static dictionaries, keyed by
 * module or by member collection, hold imported types, taken names and generated delegate types,
 * and they are shared by every call for the life of the process. Two TypeVisitor subclasses work
 * on composite type references: one tests nodes against a predicate, the other substitutes generic
 * parameters by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Mono.Cecil;
using Mono.Cecil.Rocks;
using Mono.Collections.Generic;

namespace Telerik.JustMock.Portable.ProxyGenerator
{
    internal static class ProxyUtil
    {
        /// <summary>
        /// Adds each item in enumeration order through the collection's own Add, so duplicates are
        /// kept or rejected as that collection decides.
        /// </summary>
        internal static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }

        /// <summary>
        /// Per-module map from full type name to the reference already imported into that module,
        /// so each name is resolved and imported once per module.
        /// </summary>
        static readonly Dictionary<ModuleDefinition, Dictionary<string, TypeReference>> justMockImportCache = new Dictionary<ModuleDefinition, Dictionary<string, TypeReference>>();

        /// <summary>
        /// Resolves an assembly by a fixed name, takes the first type in its main module's type
        /// list whose full name matches exactly, imports it into module and caches it. First throws
        /// InvalidOperationException when nothing matches, and in that case nothing is cached.
        /// </summary>
        internal static TypeReference GetJustMockType(this ModuleDefinition module, string fullName)
        {
            Dictionary<string, TypeReference> cache;

            if (!justMockImportCache.TryGetValue(module, out cache))
            {
                cache = new Dictionary<string, TypeReference>();
                justMockImportCache.Add(module, cache);
            }

            TypeReference type;
            if (!cache.TryGetValue(fullName, out type))
            {
                var justMockAssembly = module.AssemblyResolver.Resolve("Telerik.JustMock.Portable");
                type = module.Import(justMockAssembly.MainModule.Types.First(t => t.FullName == fullName));

                cache.Add(fullName, type);
            }

            return type;
        }

        /// <summary>
        /// Creates a same-named parameter on the new owner with the original attributes minus the
        /// variance bits, and appends it so that its position follows the owner's existing
        /// parameters. Constraints are left for the callers to copy.
        /// </summary>
        static GenericParameter ImportBase(this GenericParameter param, IGenericParameterProvider owner)
        {
            GenericParameter p = new GenericParameter(param.Name, owner)
            {
                Attributes = param.Attributes & ~GenericParameterAttributes.VarianceMask
            };

            owner.GenericParameters.Add(p);

            return p;
        }

        /// <summary>
        /// Copies a generic parameter onto a method, rewriting each constraint by position:
        /// method-level references go to the owner method's parameters, then type-level ones to its
        /// declaring type's parameters, and the result is imported into the owner's module. The
        /// positions referenced must already exist on the owner.
        /// </summary>
        internal static void Import(this GenericParameter param, MethodDefinition owner)
        {
            var newParam = ImportBase(param, owner);

            foreach (var genericConstraint in param.Constraints)
            {
                var constraint = genericConstraint.ReplaceGenericParameters(owner.GenericParameters, GenericParameterType.Method);
                // The second call continues from the first result, so type-level parameters are
                // replaced as well.
                constraint = constraint.ReplaceGenericParameters(owner.DeclaringType.GenericParameters);

                newParam.Constraints.Add(owner.Module.Import(constraint, owner));
            }
        }

        /// <summary>
        /// Type-owned variant: only type-level references in the constraints are replaced, by
        /// position, with the owner's parameters. CreateDelegateType remaps any method-level
        /// references left in these constraints afterwards.
        /// </summary>
        internal static void Import(this GenericParameter param, TypeReference owner)
        {
            var newParam = ImportBase(param, owner);

            foreach (var genericConstraint in param.Constraints)
            {
                var constraint = genericConstraint.ReplaceGenericParameters(owner.GenericParameters);

                newParam.Constraints.Add(owner.Module.Import(constraint, owner));
            }
        }

        /// <summary>
        /// True for value types and for generic parameters, since a generic parameter may be
        /// instantiated with a value type and needs a box before it can be handled as an object.
        /// </summary>
        internal static bool MustBox(this TypeReference typeRef)
        {
            return typeRef.IsValueType || typeRef.IsGenericParameter;
        }

        /// <summary>
        /// Keyed by the collection instance itself, holding every name taken in it, including names
        /// handed out by MakeUniqueName before the member is added.
        /// </summary>
        static readonly Dictionary<object, HashSet<string>> nameCache = new Dictionary<object, HashSet<string>>();

        /// <summary>
        /// The name set is built from the collection on first use only, so members added later
        /// without passing through here are not seen. Each returned name is recorded, so the next
        /// call for the same collection gets a different one.
        /// </summary>
        internal static string MakeUniqueName<TMember>(this TMember member, Collection<TMember> existingMembers) where TMember : MemberReference
        {
            HashSet<string> names;
            if (!nameCache.TryGetValue(existingMembers, out names))
            {
                names = new HashSet<string>(existingMembers.Select(m => m.Name));
                nameCache.Add(existingMembers, names);
            }

            string newName = member.Name;

            // On a clash, the declaring type's full name is prefixed first: "Foo" in type "N.T"
            // becomes "N.T.Foo".
            if (names.Contains(newName) && member.DeclaringType != null)
                newName = member.DeclaringType.FullName + "." + newName;

            string name = newName;

            // Counting starts at 2, so if "N.T.Foo" is taken too the result is "N.T.Foo2", then
            // "N.T.Foo3". With no declaring type, the suffix goes on the bare name, as in "Foo2".
            for (int i = 2; names.Contains(newName); )
                newName = name + i++;

            names.Add(newName);

            return newName;
        }

        /// <summary>
        /// A null key returns the default without touching the dictionary, since
        /// Dictionary.TryGetValue throws on a null key; the class constraint lets key be tested
        /// against null.
        /// </summary>
        internal static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default(TValue)) where TKey : class
        {
            TValue value;
            return key == null || !dict.TryGetValue(key, out value) ? defaultValue : value;
        }

        /// <summary>
        /// Returns null for a null reference instead of passing it to Import.
        /// </summary>
        internal static MethodReference ImportOrDefault(this MethodReference reference, ModuleDefinition module)
        {
            if (reference == null)
                return null;

            return module.Import(reference);
        }

        /// <summary>
        /// True for public, protected and protected-internal methods, and for
        /// protected-and-internal ones only when declared in this same module.
        /// </summary>
        internal static bool IsVisibleToDerived(this ModuleDefinition module, MethodDefinition method)
        {
            return method.IsPublic || method.IsFamily || method.IsFamilyOrAssembly || (method.IsFamilyAndAssembly && method.Module == module);
        }

        /// <summary>
        /// Top-level types count only when public; a non-public top-level type returns false even
        /// in the same module. Nested types count when nested public, or nested internal or
        /// protected-internal inside this module.
        /// </summary>
        internal static bool IsVisibleToDerived(this ModuleDefinition module, TypeDefinition type)
        {
            return type.IsPublic || type.IsNestedPublic || ((type.IsNestedAssembly || type.IsNestedFamilyOrAssembly) && type.Module == module);
        }

        /// <summary>
        /// Rejects, in order: private methods; internal methods from another module unless that
        /// assembly grants InternalsVisibleTo to this one; signatures where Explore finds a pointer
        /// type in the return type or in any parameter type; and a parameterless Finalize.
        /// </summary>
        internal static bool CanProxy(this ModuleDefinition module, MethodDefinition method)
        {
            if (method.IsPrivate)
                return false;

            // Modules are compared by Mvid, so an internal method from the same module passes
            // without the attribute check.
            if (method.IsAssembly && method.Module.Mvid != module.Mvid && !method.Module.IsInternalsVisibleTo(module))
                return false;

            if (method.ReturnType.Explore(IsUnproxiable) || method.Parameters.Any(p => p.ParameterType.Explore(IsUnproxiable)))
                return false;

            if (method.Name == "Finalize" && method.Parameters.Count == 0)
                return false;

            return true;
        }

        static bool IsUnproxiable(TypeReference type)
        {
            return type.IsPointer;
        }

        /// <summary>
        /// Matches the first constructor argument of each InternalsVisibleTo attribute against the
        /// seeing assembly's simple name, exactly or as the text before a comma. For an assembly
        /// named "Proxies", both "Proxies" and "Proxies, PublicKey=…" match, but "ProxiesX" does
        /// not.
        /// </summary>
        internal static bool IsInternalsVisibleTo(this ModuleDefinition internalsModule, ModuleDefinition seeingModule)
        {
            return internalsModule.Assembly.CustomAttributes
                        .Where(attr => attr.AttributeType.FullName == typeof(System.Runtime.CompilerServices.InternalsVisibleToAttribute).FullName)
                        .Select(attr => (string)attr.ConstructorArguments[0].Value)
                        .Any(visibleTo =>
                        {
                            var name = seeingModule.Assembly.Name.Name;
                            return visibleTo == name || visibleTo.StartsWith(name + ",");
                        });
        }

        /// <summary>
        /// Returns a reference to baseMethod as a member of baseTypeRef, imported into module. The
        /// comparison uses reference identity, so a different reference object that names the same
        /// type still takes the rebuild path, which copies the name, generic parameter names,
        /// parameter types and return type onto a fresh MethodReference.
        /// </summary>
        internal static MethodReference CreateReferenceOnTypeSpec(this ModuleDefinition module, MethodDefinition baseMethod, TypeReference baseTypeRef)
        {
            MethodReference reference = baseMethod;
            if (baseMethod.DeclaringType != baseTypeRef)
            {
                reference = new MethodReference(baseMethod.Name, module.TypeSystem.Void, baseTypeRef);
                reference.HasThis = true;

                // The generic parameters are added before the parameter and return types are
                // imported with this reference as context, so method-level parameters in those
                // types can bind to it.
                foreach (var genericArgument in baseMethod.GenericParameters)
                    reference.GenericParameters.Add(new GenericParameter(genericArgument.Name, reference));

                foreach (var param in baseMethod.Parameters)
                    reference.Parameters.Add(new ParameterDefinition(module.Import(param.ParameterType, reference)));

                reference.ReturnType = module.Import(baseMethod.ReturnType, reference);
            }

            // A generic method is wrapped in an instantiation whose arguments are its own
            // parameters, giving M<T> rather than the bare definition M.
            if (reference.HasGenericParameters)
            {
                var genericReference = new GenericInstanceMethod(reference);

                foreach (var genericParameter in reference.GenericParameters)
                    genericReference.GenericArguments.Add(genericParameter);

                reference = genericReference;
            }

            return module.Import(reference);
        }

        /// <summary>
        /// Counter shared by all modules and appended to every generated delegate name, so each
        /// name is distinct.
        /// </summary>
        static int delegateTypeCounter = 0;

        /// <summary>
        /// Per-module map from signature to the delegate type made for it. Entries are added only
        /// for non-generic methods on non-generic types.
        /// </summary>
        static readonly Dictionary<ModuleDefinition, Dictionary<MethodSignature, TypeDefinition>> delegateTypes = new Dictionary<ModuleDefinition, Dictionary<MethodSignature, TypeDefinition>>();

        /// <summary>
        /// Builds a delegate type in module whose Invoke matches method's return and parameter
        /// types. A generic method or a method on a generic type gets a new type on every call. The
        /// delegate takes the declaring type's generic parameters first and then the method's, so
        /// List&lt;T&gt;.ConvertAll&lt;U&gt; yields &lt;T, U&gt; with parameterOffset 1.
        /// </summary>
        internal static TypeDefinition CreateDelegateType(this ModuleDefinition module, MethodReference method, MethodDefinition methodDef, GenericContext genericContext)
        {
            Dictionary<MethodSignature, TypeDefinition> types;
            if (!delegateTypes.TryGetValue(module, out types))
            {
                types = new Dictionary<MethodSignature, TypeDefinition>();
                delegateTypes.Add(module, types);
            }

            var signature = new MethodSignature(methodDef, genericContext);
            
            TypeDefinition type;
            var containsGenericParameters = methodDef.DeclaringType.HasGenericParameters || methodDef.HasGenericParameters;
            if (containsGenericParameters || !types.TryGetValue(signature, out type))
            {
                // Method name, declaring type name and counter, e.g. "ConvertAll_List`1_0".
                var name = string.Format("{0}_{1}_{2}", method.Name, method.DeclaringType.Name, delegateTypeCounter++);

                type = CreateDelegateType(module, name, method.ReturnType, method.Parameters.Select(p => p.ParameterType), genericContext);
                type.Name = name;

                foreach (var genericParameter in methodDef.DeclaringType.GenericParameters)
                    genericParameter.Import(type);

                var parameterOffset = type.GenericParameters.Count;
                foreach (var genericParameter in methodDef.GenericParameters)
                    genericParameter.Import(type);

                // Single finds the one Invoke added by the helper overload.
                var invoke = type.Methods.Single(m => m.Name == "Invoke");

                // Runs only when the method added generic parameters. Method parameter 0 (U) in
                // Invoke's signature is then mapped to arguments[0 + 1], the delegate's type
                // parameter U.
                if (parameterOffset != type.GenericParameters.Count)
                {
                    foreach (var param in invoke.Parameters)
                        param.ParameterType = module.Import(param.ParameterType.ReplaceGenericParameters(type.GenericParameters, GenericParameterType.Method, parameterOffset), type);

                    invoke.ReturnType = module.Import(invoke.ReturnType.ReplaceGenericParameters(type.GenericParameters, GenericParameterType.Method, parameterOffset), type);

                    // Constraints on the method-derived parameters were copied with type-level
                    // replacement only, so their method-level references are remapped here with
                    // the same offset.
                    for (var i = parameterOffset; i < type.GenericParameters.Count; ++i)
                    {
                        var constrains = type.GenericParameters[i].Constraints;

                        for (var j = 0; j < constrains.Count; ++j)
                        {
                            constrains[j] = module.Import(constrains[j].ReplaceGenericParameters(type.GenericParameters, GenericParameterType.Method, parameterOffset), type);
                        }
                    }
                }

                // Generic cases bypass the cache both on lookup and here.
                if (!containsGenericParameters)
                    types.Add(signature, type);
            }

            return type;
        }

        /// <summary>
        /// Emits a sealed public class in a fixed namespace, derived from MulticastDelegate, with
        /// an (object, IntPtr) constructor and an Invoke. Both are flagged Runtime and Managed and
        /// carry no IL body, so the runtime supplies their implementation. The type is added to
        /// module before its members are filled in.
        /// </summary>
        static TypeDefinition CreateDelegateType(this ModuleDefinition module, string name, TypeReference returnType, IEnumerable<TypeReference> argumentTypes, GenericContext genericContext)
        {
            var type = new TypeDefinition("Telerik.JustMock.Proxies.Callbacks", name, TypeAttributes.AnsiClass | TypeAttributes.Public | TypeAttributes.Sealed);
            module.Types.Add(type);

            type.BaseType = module.Import(typeof(MulticastDelegate));

            var constructor = new MethodDefinition(".ctor", MethodAttributes.Public |
                    MethodAttributes.HideBySig |
                    MethodAttributes.SpecialName |
                    MethodAttributes.RTSpecialName |
                    MethodAttributes.Family, module.TypeSystem.Void);

            type.Methods.Add(constructor);
            constructor.Parameters.Add(new ParameterDefinition(module.TypeSystem.Object));
            constructor.Parameters.Add(new ParameterDefinition(module.TypeSystem.IntPtr));
            constructor.ImplAttributes = MethodImplAttributes.Runtime | MethodImplAttributes.Managed;

            var invoke = new MethodDefinition("Invoke", MethodAttributes.Public |
                    MethodAttributes.HideBySig |
                    MethodAttributes.NewSlot |
                    MethodAttributes.Virtual, genericContext.Import(returnType));

            type.Methods.Add(invoke);

            foreach (var arg in argumentTypes)
                invoke.Parameters.Add(new ParameterDefinition(genericContext.Import(arg)));

            invoke.ImplAttributes = MethodImplAttributes.Runtime | MethodImplAttributes.Managed;
            return type;
        }

        /// <summary>
        /// Records whether the predicate held for any visited node. Once Found is true the
        /// short-circuit stops further predicate calls, but visiting still continues through the
        /// base methods.
        /// </summary>
        class TypeExplorer : TypeVisitor
        {
            readonly Predicate<TypeReference> predicate;

            internal bool Found { get; private set; }

            internal TypeExplorer(Predicate<TypeReference> predicate)
            {
                this.predicate = predicate;
            }

            protected override TypeReference VisitArray(ArrayType type)
            {
                Found = Found || predicate(type);
                return base.VisitArray(type);
            }

            protected override TypeReference VisitByRef(ByReferenceType type)
            {
                Found = Found || predicate(type);
                return base.VisitByRef(type);
            }

            protected override TypeReference VisitGenericInstance(GenericInstanceType genericInstanceType)
            {
                Found = Found || predicate(genericInstanceType);
                return base.VisitGenericInstance(genericInstanceType);
            }

            protected override TypeReference VisitGenericParameter(GenericParameter genericParameter)
            {
                Found = Found || predicate(genericParameter);
                return base.VisitGenericParameter(genericParameter);
            }

            protected override TypeReference VisitPointer(PointerType type)
            {
                Found = Found || predicate(type);
                return base.VisitPointer(type);
            }

            protected override TypeReference VisitType(TypeReference type)
            {
                Found = Found || predicate(type);
                return base.VisitType(type);
            }
        }

        /// <summary>
        /// Runs a fresh explorer over type; CanProxy calls it with IsUnproxiable to look for
        /// pointer types.
        /// </summary>
        internal static bool Explore(this TypeReference type, Predicate<TypeReference> predicate)
        {
            var exp = new TypeExplorer(predicate);
            exp.Visit(type);
            return exp.Found;
        }

        /// <summary>
        /// Swaps each generic parameter of the chosen kind, type or method, for arguments[Position
        /// + offset]. Parameters of the other kind are handed to the base visitor. An index past
        /// the end of arguments throws.
        /// </summary>
        class GenericParameterReplacer<TArgType> : TypeVisitor where TArgType : TypeReference
        {
            readonly IList<TArgType> arguments;
            readonly GenericParameterType parameterType;
            readonly int offset;

            internal GenericParameterReplacer(IList<TArgType> arguments, GenericParameterType paramType, int offset)
            {
                this.arguments = arguments;
                this.parameterType = paramType;
                this.offset = offset;
            }

            protected override TypeReference VisitGenericParameter(GenericParameter genericParameter)
            {
                if (genericParameter.Type == this.parameterType)
                {
                    int pos = genericParameter.Position;
                    return this.arguments[pos + offset];
                }

                return base.VisitGenericParameter(genericParameter);
            }
        }

        /// <summary>
        /// By default, type-level parameters are replaced with offset 0. With arguments [A, B],
        /// type parameter position 1 becomes B. With the Method kind and offset 1, method parameter
        /// 0 becomes B.
        /// </summary>
        internal static TypeReference ReplaceGenericParameters<TArgType>(this TypeReference type, IList<TArgType> arguments, GenericParameterType paramType = GenericParameterType.Type, int offset = 0) where TArgType : TypeReference
        {
            var replacer = new GenericParameterReplacer<TArgType>(arguments, paramType, offset);
            return replacer.Visit(type);
        }

        /// <summary>
        /// Checks only the immediate base type of the resolved definition. System.MulticastDelegate
        /// itself counts because its base is System.Delegate, while System.Delegate does not. The
        /// result is false when Resolve yields null or the type has no base type.
        /// </summary>
        internal static bool IsDelegate(this TypeReference type)
        {
            var def = type.Resolve();
            if (def == null || def.BaseType == null)
                return false;
            var baseType = def.BaseType;
            return baseType.FullName == "System.Delegate" || baseType.FullName == "System.MulticastDelegate";
        }
    }
}
