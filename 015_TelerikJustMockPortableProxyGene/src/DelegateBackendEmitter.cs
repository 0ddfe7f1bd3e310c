/*
 * Emits, once per delegate type, a public interface with a single abstract Invoke whose return and
 * parameter types mirror the delegate's Invoke. The delegate's generic parameters are copied onto
 * the interface and substituted into that signature. GetBackend caches results in Backends, which
 * other code can also read.
 */
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

namespace Telerik.JustMock.Portable.ProxyGenerator
{
    sealed class DelegateBackendEmitter
    {
        private readonly ModuleDefinition module;
        /// <summary>
        /// Maps each delegate definition to its emitted interface; GetBackend adds the entries, so
        /// each delegate yields one interface in the module.
        /// </summary>
        internal readonly Dictionary<TypeDefinition, TypeDefinition> Backends = new Dictionary<TypeDefinition, TypeDefinition>();

        internal DelegateBackendEmitter(ModuleDefinition module)
        {
            this.module = module;
        }

        internal TypeDefinition GetBackend(TypeDefinition @delegateType)
        {
            TypeDefinition backend;
            if (!Backends.TryGetValue(@delegateType, out backend))
            {
                backend = this.EmitBackend(@delegateType);
                Backends.Add(@delegateType, backend);
            }

            return backend;
        }

        TypeDefinition EmitBackend(TypeDefinition @delegateType)
        {
            MethodDefinition delegateInvoke = @delegateType.Methods.Single(m => m.Name == "Invoke");
            TypeDefinition backendType = new TypeDefinition("Telerik.JustMock.DelegateBackends", @delegateType.FullName,
                TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract);
            module.Types.Add(backendType);
            foreach (var genPara in @delegateType.GenericParameters)
                genPara.Import(backendType);
            // Virtual plus Abstract with no body makes this an interface member; the return type,
            // like each parameter below, is rebased onto the interface's generic parameters and
            // imported in its context.
            MethodDefinition invokeMethod = new MethodDefinition("Invoke", MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Abstract,
                module.Import(delegateInvoke.ReturnType.ReplaceGenericParameters(backendType.GenericParameters, GenericParameterType.Type), backendType));
            backendType.Methods.Add(invokeMethod);
            foreach (var parameterType in delegateInvoke.Parameters.Select(p => p.ParameterType.ReplaceGenericParameters(backendType.GenericParameters, GenericParameterType.Type)))
                invokeMethod.Parameters.Add(new ParameterDefinition(module.Import(parameterType, backendType)));

            return backendType;
        }
    }
}
