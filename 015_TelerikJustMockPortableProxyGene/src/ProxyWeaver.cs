/*
 * Finds the types a test assembly mocks, weaves a proxy type for each into the module with
 * Mono.Cecil, and adds a static constructor to the module type that registers them. Execute either
 * takes TypesUnderTest as given or collects types from generic Mock.Create, Arrange and Assert
 * call sites in the IL and from assembly-level MockedTypeAttribute, caps that list at five, and
 * adds proxyable return types of virtual methods found by TypeWalker. Each mocked type goes to
 * ProxyEmitter, and its result is stored back on the MockedType. EmitBootstrapper reads those
 * ProxyType values, so it must run after emission.
 */
#pragma warning disable 1591

namespace Telerik.JustMock.Portable.ProxyGenerator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Mono.Cecil;
    using Mono.Cecil.Cil;
    using Mono.Cecil.Rocks;
    using Telerik.JustMock.Portable.ProxyGenerator.WinRT;

    sealed class ProxyWeaver
    {
        /// <summary>
        /// Walks method return types depth-first so that mocks returned from mocked members also
        /// get proxies.
        /// </summary>
        private class TypeWalker
        {
            /// <summary>
            /// Seeded with the unproxyable types, so those are never yielded or walked into. One
            /// walker serves every starting type, so each return type is yielded at most once per
            /// run, and cycles such as A returning B returning A end.
            /// </summary>
            private readonly HashSet<TypeDefinition> visitedTypes;
            private readonly ModuleDefinition module;

            internal TypeWalker(ModuleDefinition module, IEnumerable<TypeDefinition> unproxyableTypes)
            {
                this.module = module;
                this.visitedTypes = new HashSet<TypeDefinition>(unproxyableTypes);
            }

            internal IEnumerable<TypeDefinition> FindRecursivelyMockedTypes(TypeDefinition type)
            {
                // Only virtual methods that ProxyUtil accepts count, since only those can be
                // overridden to return a mock.
                foreach (var m in type.Methods.Where(m => m.IsVirtual && ProxyUtil.CanProxy(module, m)))
                {
                    // Return types that do not resolve to a definition yield null and are skipped.
                    var returnType = m.ReturnType.Resolve();
                    if (returnType != null && !this.visitedTypes.Contains(returnType))
                    {
                        // Marked before recursing so that a type returning itself does not recurse
                        // forever.
                        this.visitedTypes.Add(returnType);
                        yield return returnType;
                        foreach (var t in this.FindRecursivelyMockedTypes(returnType))
                            yield return t;
                    }
                }
            }
        }

        /// <summary>
        /// Created at the start of Execute, because FindMockedTypesFromCreates calls GetBackend on
        /// it while the call sites are enumerated.
        /// </summary>
        DelegateBackendEmitter delegateBackendEmitter;

        public ModuleDefinition Module { get; set; }
        /// <summary>
        /// When set, these types are emitted as they are: no call-site scan, no five-type cap and
        /// no return-type walk.
        /// </summary>
        public MockedType[] TypesUnderTest { get; set; }

        public void Execute()
        {
            this.delegateBackendEmitter = new DelegateBackendEmitter(this.Module);
            MockedType[] mockedTypes;
            if (this.TypesUnderTest != null)
            {
                mockedTypes = this.TypesUnderTest;
            }
            else
            {
                // Both sources yield one entry per call site or attribute, so Distinct removes the
                // repeats. ToArray also forces the lazy scans here, which is where a
                // NotSupportedException from an unsupported attribute would surface.
                mockedTypes = this.FindMockedTypes().Distinct().ToArray();
                if (mockedTypes.Length > 5)
                {
                    ModuleWeaver.Instance.LogError("The trial version of JustMock for Devices lets you create mocks only for at most 5 types per test assembly.");
                    // With seven distinct types found, one error is logged and only the first five
                    // in discovery order are kept.
                    mockedTypes = mockedTypes.Take(5).ToArray();
                }
                var unproxyableTypes = this.FindUnproxyableTypes();
                // Types reached by walking return types are filtered by the same CanProxy check as
                // direct mocks. Unlike direct mocks, they are dropped silently when they fail it.
                mockedTypes = mockedTypes.Concat(
                        mockedTypes.Select(t => t.Type)
                            .SelectMany(new TypeWalker(this.Module, unproxyableTypes).FindRecursivelyMockedTypes)
                            .Where(this.CanProxy)
                            .Select(t => new MockedType(t)))
                    .Distinct()
                    .ToArray();
            }

            foreach (var mockedType in mockedTypes)
            {
                // Every proxy implements these three JustMock core interfaces in addition to any
                // interfaces the user asks for.
                var baseInterfaces = new TypeReference[]
                {
                    ProxyUtil.GetJustMockType(Module, "Telerik.JustMock.Core.IMockMixin"),
                    ProxyUtil.GetJustMockType(Module, "Telerik.JustMock.Core.Behaviors.IMockReplicator"),
                    ProxyUtil.GetJustMockType(Module, "Telerik.JustMock.Core.Behaviors.IEventsMixin")
                };

                // Checking stops at the first invalid additional interface after its error is
                // logged. The proxy is still emitted afterwards.
                foreach (var iface in mockedType.AdditionalInterfaces)
                {
                    if (!iface.Resolve().IsInterface)
                    {
                        ModuleWeaver.Instance.LogError(string.Format("Type {0} is not an interface, but is specified as an additional interface to {1}.", iface, mockedType.Type));
                        break;
                    }
                    if (iface.HasGenericParameters)
                    {
                        ModuleWeaver.Instance.LogError(string.Format("Cannot implement additional interfaces that are open generics. Specify type arguments for {0}.", iface));
                        break;
                    }
                }

                var pe = new ProxyEmitter(Module, mockedType.Type, baseInterfaces, mockedType.AdditionalInterfaces);
                pe.Emit();
                // Stored so that EmitBootstrapper can load a token for the generated type.
                mockedType.ProxyType = pe.ProxyType;
            }

            // No static constructor is added when nothing is mocked.
            if (mockedTypes.Any())
            {
                this.EmitBootstrapper(mockedTypes, this.delegateBackendEmitter.Backends);
            }
        }

        private IEnumerable<TypeDefinition> FindUnproxyableTypes()
        {
            // Each assembly-level UnproxyableTypeAttribute names one type in its first constructor
            // argument.
            foreach (var ca in this.Module.Assembly.CustomAttributes)
            {
                if (ca.AttributeType.FullName != "Telerik.JustMock.UnproxyableTypeAttribute")
                    continue;
                yield return ((TypeReference)ca.ConstructorArguments[0].Value).Resolve();
            }
        }

        private void EmitBootstrapper(IEnumerable<MockedType> types, Dictionary<TypeDefinition, TypeDefinition> delegates)
        {
            // The static constructor is attached to the module's own type, so the runtime runs it
            // before other code in the module.
            var cctor = new MethodDefinition(".cctor",
                Mono.Cecil.MethodAttributes.SpecialName
                | Mono.Cecil.MethodAttributes.RTSpecialName
                | Mono.Cecil.MethodAttributes.Static,
                Module.TypeSystem.Void);
            var moduleType = Module.Types.First(t => t.FullName.StartsWith("<Module"));
            var proxySourceRegistryType = ProxyUtil.GetJustMockType(this.Module, "Telerik.JustMock.Core.StaticProxy.ProxySourceRegistry").Resolve();
            // Takes the first method named Register on ProxySourceRegistry.
            var m_Register = this.Module.Import(proxySourceRegistryType.Methods.First(m => m.Name == "Register"));
            var rtHandleType = this.Module.Import(typeof(RuntimeTypeHandle));
            var il = cctor.Body.GetILProcessor();
            // For each type, the stack gets the proxy type handle, the mocked type handle, and
            // then either a RuntimeTypeHandle array of additional interfaces or null. Register is
            // then called with these three values.
            foreach (var mockedType in types)
            {
                il.Emit(OpCodes.Ldtoken, mockedType.ProxyType);
                il.Emit(OpCodes.Ldtoken, this.Module.Import(mockedType.Type));
                if (mockedType.AdditionalInterfaces.Count > 0)
                {
                    // With two interfaces, this builds an array of length 2 and fills slots 0 and
                    // 1.
                    il.Emit(OpCodes.Ldc_I4, mockedType.AdditionalInterfaces.Count);
                    il.Emit(OpCodes.Newarr, rtHandleType);
                    for (var i = 0; i < mockedType.AdditionalInterfaces.Count; i++)
                    {
                        // Dup keeps the array reference on the stack, because Stelem_Any consumes
                        // one copy along with the index and value.
                        il.Emit(OpCodes.Dup);
                        il.Emit(OpCodes.Ldc_I4, i);
                        il.Emit(OpCodes.Ldtoken, mockedType.AdditionalInterfaces[i]);
                        il.Emit(OpCodes.Stelem_Any, rtHandleType);
                    }
                }
                else
                {
                    il.Emit(OpCodes.Ldnull);
                }
                il.Emit(OpCodes.Call, m_Register);
            }

            var m_RegisterDelegateBackend = this.Module.Import(proxySourceRegistryType.Methods.First(m => m.Name == "RegisterDelegateBackend"));

            // Each delegate type found among the mocks is registered with the backend type that
            // DelegateBackendEmitter made for it.
            foreach (var @delegate in delegates.Keys)
            {
                il.Emit(OpCodes.Ldtoken, this.Module.Import(@delegate));
                il.Emit(OpCodes.Ldtoken, this.Module.Import(delegates[@delegate]));
                il.Emit(OpCodes.Call, m_RegisterDelegateBackend);
            }

            var f_IsTrialWeaver = this.Module.Import(proxySourceRegistryType.Fields.First(f => f.Name == "IsTrialWeaver"));
            // Writes true into ProxySourceRegistry.IsTrialWeaver before returning.
            il.Emit(OpCodes.Ldc_I4_1);
            il.Emit(OpCodes.Stsfld, f_IsTrialWeaver);

            il.Emit(OpCodes.Ret);

            moduleType.Methods.Add(cctor);
        }

        private IEnumerable<MockedType> FindMockedTypes()
        {
            // Call-site results come first, so they take the earliest of the five capped slots.
            return FindMockedTypesFromCreates()
                .Concat(FindMockedTypesFromAttributes());
        }

        private IEnumerable<TypeDefinition> GetAllTypes()
        {
            return this.Module.Types.SelectMany(GetAllNestedTypes);
        }

        /// <summary>
        /// Pre-order flattening: Outer containing Inner containing Deep yields Outer, Inner, Deep.
        /// </summary>
        private static IEnumerable<TypeDefinition> GetAllNestedTypes(TypeDefinition type)
        {
            return new[] { type }
                .Concat(type.NestedTypes.SelectMany(GetAllNestedTypes));
        }

        private IEnumerable<MockedType> FindMockedTypesFromCreates()
        {
            var types = this.GetAllTypes().ToArray();
            foreach (var type in types)
            {
                foreach (var method in type.Methods)
                {
                    // Methods with no body, such as abstract ones, have no IL to scan.
                    if (method.Body == null)
                        continue;
                    var ii = method.Body.Instructions;
                    for (var i = 0; i < method.Body.Instructions.Count; i++)
                    {
                        var instr = ii[i];
                        // Only plain call instructions are inspected, since the static Mock.Create
                        // methods and extension methods are invoked that way.
                        if (instr.OpCode != OpCodes.Call)
                            continue;
                        var calledMethod = (MethodReference)instr.Operand;
                        var resolvedCalledMethod = calledMethod.Resolve();
                        var mockType = this.GetMockTypeFromCall(calledMethod);
                        if (mockType == null)
                            continue;
                        var mockedType = this.GetMockedType(resolvedCalledMethod, mockType);
                        if (mockedType == null)
                            continue;
                        // The Create(settings) overload receives a compiled lambda. Its delegate
                        // is built from an ldftn shortly before the call, so up to five earlier
                        // instructions are searched.
                        if (resolvedCalledMethod.Name == "Create" && resolvedCalledMethod.Parameters.Count == 1 && resolvedCalledMethod.Parameters[0].Name == "settings")
                        {
                            for (var j = i - 1; j >= 0 && i - j <= 5; j--)
                            {
                                var prevInstr = ii[j];
                                if (prevInstr.OpCode == OpCodes.Ldftn)
                                {
                                    var mi = ((MethodReference)prevInstr.Operand).Resolve();
                                    // The target is the lambda's method whose single parameter is
                                    // IFluentConfig<T>. Its body holds the Implements calls.
                                    if (mi.Parameters.Count == 1 && mi.Parameters[0].ParameterType.FullName.StartsWith("Telerik.JustMock.Abstraction.IFluentConfig`1"))
                                    {
                                        this.FindAdditionalInterfaces(mockedType, mi);
                                        break;
                                    }
                                }
                            }
                        }
                        // Yielded once per matching call site, so a type created in ten places
                        // appears ten times until Distinct.
                        yield return mockedType;
                    }
                }
            }
        }

        private TypeDefinition GetMockTypeFromCall(MethodReference methodRef)
        {
            var method = methodRef.Resolve();
            var isCreate = method.Name.StartsWith("Create") && method.DeclaringType.FullName == "Telerik.JustMock.Mock";
            var isArrangeAssert = method.Name.StartsWith("Arrange") || method.Name.StartsWith("Assert");
            var isExtension = method.DeclaringType.FullName.StartsWith("Telerik.JustMock") && method.DeclaringType.FullName.EndsWith("ContainerExtensions");
            if (!isCreate && !(isArrangeAssert && isExtension))
                return null;
            var genericMethod = methodRef as GenericInstanceMethod;
            if (genericMethod != null)
                return genericMethod.GenericArguments.Single().Resolve();
            return null;
        }

        private MockedType GetMockedType(MethodDefinition calledMethod, TypeDefinition mockType)
        {
            // A delegate is not proxied directly: its generated backend type is mocked instead.
            if (ProxyUtil.IsDelegate(mockType))
            {
                return new MockedType(this.delegateBackendEmitter.GetBackend(mockType));
            }
            if (mockType.IsSealed)
            {
                ModuleWeaver.Instance.LogError(String.Format("Type {0} is sealed and cannot be mocked.", mockType));
                return null;
            }
            if (!this.CanProxy(mockType))
            {
                ModuleWeaver.Instance.LogError(String.Format("Cannot proxy {0}.", mockType));
                return null;
            }
            return new MockedType(mockType);
        }

        private IEnumerable<MockedType> FindMockedTypesFromAttributes()
        {
            foreach (var ca in this.Module.Assembly.CustomAttributes)
            {
                if (ca.AttributeType.FullName != "Telerik.JustMock.MockedTypeAttribute")
                    continue;
                // The optional Implements named property carries an array of type arguments. A
                // null value means no additional interfaces.
                var implementsProperty = ca.Properties.FirstOrDefault(p => p.Name == "Implements");
                var implements = implementsProperty.Argument.Value == null
                    ? null
                    : ((CustomAttributeArgument[])implementsProperty.Argument.Value).Select(arg => (TypeReference)arg.Value);
                MockedType mockedType = null;
                // Only the constructor with a single type argument is handled. Any other
                // constructor throws.
                if (ca.Constructor.Parameters.Count == 1)
                {
                    mockedType = new MockedType(((TypeReference)ca.ConstructorArguments[0].Value).Resolve());
                }
                else
                {
                    throw new NotSupportedException();
                }
                if (implements != null)
                {
                    mockedType.AdditionalInterfaces.AddRange(implements);
                    mockedType.SortInterfaces();
                }
                yield return mockedType;
            }
        }

        private void FindAdditionalInterfaces(MockedType mockedType, MethodDefinition fluentConfig)
        {
            foreach (var op in fluentConfig.Body.Instructions)
            {
                // Fluent-config calls on the interface are callvirt, unlike the static calls
                // scanned earlier.
                if (op.OpCode != OpCodes.Callvirt)
                    continue;
                var m = op.Operand as GenericInstanceMethod;
                if (m == null || m.Name != "Implements" || !m.DeclaringType.FullName.StartsWith("Telerik.JustMock.Abstraction.IFluentConfig`1"))
                    continue;
                // For Implements<IFoo>, IFoo is the first generic argument and is appended to the
                // mocked type.
                var type = m.GenericArguments[0];
                mockedType.AdditionalInterfaces.Add(type);
            }
            mockedType.SortInterfaces();
        }

        private bool CanProxy(TypeDefinition type)
        {
            // A type passes only if it and its WinRT projection both pass. A null projection
            // leaves the type's own result alone.
            var projType = this.Module.Import(WinrtProjection.ProjectType(this.Module, type)).Resolve();
            return this.CanProxyType(type) && (projType == null || this.CanProxyType(projType));
        }

        private bool CanProxyType(TypeDefinition type)
        {
            // A class needs at least one constructor that ProxyUtil accepts, so the proxy has a
            // base constructor to call. Interfaces have no constructor and skip this check.
            if (!type.IsInterface && !type.Methods.Any(m => m.Name == ".ctor" && ProxyUtil.CanProxy(this.Module, m)))
                return false;
            // Delegate, MulticastDelegate, Array and String are rejected by name. Any sealed type
            // is rejected because it cannot be subclassed.
            return type.FullName != "System.Delegate"
            && type.FullName != "System.MulticastDelegate"
            && type.FullName != "System.Array"
            && type.FullName != "System.String"
            && !type.IsSealed;
        }
    }
}
