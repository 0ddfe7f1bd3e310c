using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

namespace Telerik.JustMock.Portable.ProxyGenerator
{
    /// <summary>
    /// Maintains a stack of generic context elements. Use to query the current
    /// class/interface/method generic context and resolve generic parameters to
    /// their actual instantiation
    /// </summary>
    internal sealed class GenericContext
    {
        /// <summary>
        /// The list acts as a stack whose last entry is the innermost scope, whether a type or a
        /// method.
        /// </summary>
        private readonly ModuleDefinition module;
        private readonly List<IGenericParameterProvider> context = new List<IGenericParameterProvider>();

        internal GenericContext(ModuleDefinition module)
        {
            this.module = module;
        }

        internal GenericContext(ModuleDefinition module, TypeReference rootType)
            : this(module)
        {
            this.context.Add(rootType);
        }

        /// <summary>
        /// Disposing pops the last entry whatever it is, so pushes and disposals must nest
        /// strictly. A default-constructed marker has no stack and does nothing when disposed.
        /// </summary>
        internal struct StackMarker : IDisposable
        {
            private readonly List<IGenericParameterProvider> stack;
            internal StackMarker(IGenericParameterProvider provider, List<IGenericParameterProvider> stack)
            {
                stack.Add(provider);
                this.stack = stack;
            }

            public void Dispose()
            {
                if (this.stack != null)
                {
                    this.stack.RemoveAt(this.stack.Count - 1);
                }
            }
        }

        /// <summary>
        /// Adds an element to the generic context at the current stack level. Returns
        /// a marker that pops the pushed element when disposed.
        /// </summary>
        /// <param name="type">The context to push.</param>
        /// <returns>Disposable stack marker to use in using().</returns>
        internal StackMarker Push(TypeReference type)
        {
            return new StackMarker(type, this.context);
        }

        /// <summary>
        /// Adds an element to the generic context at the current stack level. Returns
        /// a marker that pops the pushed element when disposed.
        /// </summary>
        /// <param name="method">The context to push.</param>
        /// <returns>Disposable stack marker to use in using().</returns>
        internal StackMarker Push(MethodReference method)
        {
            return new StackMarker(method, this.context);
        }

        /// <summary>
        /// Resolves generic parameters in a type reference to the actual elements
        /// in the current generic context and imports that type.
        /// </summary>
        /// <param name="type">Type on which to resolve and import.</param>
        /// <returns>Resolved and imported type.</returns>
        internal TypeReference Resolve(TypeReference type)
        {
            type = this.ResolveExternal(type);
            return this.Import(type);
        }

        /// <summary>
        /// Resolves generic parameters in a type reference to the actual elements
        /// in the current generic context.
        /// </summary>
        /// <param name="type">Type on which to resolve.</param>
        /// <returns>Resolved type.</returns>
        /// <remarks>
        /// If the current location in the genericContext stack stores a GenericInstanceType,
        /// resolution will be attempted for the GenericArguments.
        /// If there are no available GenericArguments, resolution will be attempted for the GenericParameters
        /// of the current location in the dependency tree.
        /// </remarks>
        internal TypeReference ResolveExternal(TypeReference type)
        {
            // An empty stack means there is no generic scope, and the type is returned unchanged.
            var genericThing = this.context.LastOrDefault();
            if (genericThing == null)
            {
                return type;
            }

            // A method on top binds only method generic parameters. Type generic parameters are
            // then resolved against the nearest enclosing entry that is not a method.
            if (genericThing is MethodReference)
            {
                type = type.ReplaceGenericParameters(genericThing.GenericParameters, GenericParameterType.Method);
                genericThing = this.context.LastOrDefault(t => !(t is MethodReference));
            }

            // An instantiated type substitutes its actual arguments. An open generic type maps the
            // parameters onto its own parameters instead.
            var genericInst = genericThing as GenericInstanceType;
            if (genericInst != null)
            {
                type = type.ReplaceGenericParameters(genericInst.GenericArguments);
            }
            else
            {
                // The search at 274 can yield null when the stack holds only methods, and
                // HasGenericParameters would then throw.
                if (genericThing.HasGenericParameters)
                    type = type.ReplaceGenericParameters(genericThing.GenericParameters);
            }

            return type;
        }

        internal MethodReference Import(MethodReference method)
        {
            return this.module.Import(method, this.Import(method.DeclaringType));
        }

        internal TypeReference Import(TypeReference type)
        {
            var genericContext = this.GetGenericContext();

            if (genericContext == null)
                return this.module.Import(type);

            return this.module.Import(type, genericContext);
        }

        /// <summary>
        /// The import context is the innermost entry that declares generic parameters itself.
        /// Instantiated types are skipped because they own no parameters to bind to.
        /// </summary>
        private IGenericParameterProvider GetGenericContext()
        {
            return this.context.LastOrDefault(t => !(t is GenericInstanceType) && t.HasGenericParameters);
        }
    }
}
