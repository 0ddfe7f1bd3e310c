/*
 * Adds overriding and interface-implementing methods to a proxy type and leaves each method body
 * to a derived emitter. ImplementBaseType walks the base class's virtual table slots, while
 * ImplementInterface attaches an interface, implements its methods, rebuilds its properties and
 * recurses into visible base interfaces. Both go through ImplementMethod, which copies the
 * WinRT-projected signature, resolves generic types through a GenericContext with the new method
 * pushed, then calls ImplementMethodCore.
 */
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;
using Telerik.JustMock.Portable.ProxyGenerator.WinRT;

namespace Telerik.JustMock.Portable.ProxyGenerator
{
    abstract class ImplementationEmitterBase
    {
        protected readonly TypeDefinition implType;
        protected readonly ModuleDefinition module;
        private readonly HashSet<string> properties = new HashSet<string>();

        protected ImplementationEmitterBase(TypeDefinition implType)
        {
            this.implType = implType;
            this.module = implType.Module;
        }

        internal void ImplementBaseType()
        {
            var baseType = this.implType.BaseType;
            var imt = new VirtualTable(this.module, baseType, new GenericContext(this.module, this.implType));
            var genericContext = new GenericContext(this.module, this.implType);
            foreach (var slot in imt.GetSlotsToOverride(this.implType, this.implType, genericContext))
            {
                // Each slot's implementer is rebased onto implType's own generic parameters and
                // imported before serving as the base type reference of the override.
                this.ImplementMethod(slot.MethodToOverride, this.module.Import(slot.ResolvedImplementedBy.ReplaceGenericParameters(this.implType.GenericParameters)), genericContext);
            }

            imt.ApplyDerivedType(this.implType, genericContext);
        }

        private void CreatePropertyOverride(PropertyReference propertyRef, GenericContext genericContext, IDictionary<MethodReference, MethodDefinition> overrides)
        {
            PropertyDefinition property = propertyRef.Resolve();
            string name = property.MakeUniqueName(this.implType.Properties);
            TypeReference propertyType = WinrtProjection.ProjectType(this.module, propertyRef.PropertyType);
            // The type is projected first and then resolved through the context, where the
            // interface instance is on top, so a property typed T on IFoo<int> gets int.
            propertyType = genericContext.Resolve(propertyType);
#pragma warning disable 618
            // Accessors are looked up in the map from interface methods to their implementations,
            // so this runs only after every method of the interface has been implemented. Warning
            // CS0618 (obsolete member) is silenced only around this construction.
            PropertyDefinition newProperty =
                new PropertyDefinition(name, property.Attributes, this.module.Import(propertyType)) {
                    GetMethod = overrides.GetOrDefault(property.GetMethod),
                    SetMethod = overrides.GetOrDefault(property.SetMethod) };
#pragma warning restore 618
            if (property.HasDefault)
            {
                newProperty.Constant = property.Constant;
            }

            foreach (var otherMethod in property.OtherMethods)
            {
                newProperty.OtherMethods.Add(overrides.GetOrDefault(otherMethod));
            }

            this.implType.Properties.Add(newProperty);
        }

        internal void ImplementInterface(TypeReference intfTyperef, GenericContext genericContext)
        {
            intfTyperef = genericContext.Import(WinrtProjection.ProjectType(this.module, intfTyperef));
            TypeDefinition intfTypedef = intfTyperef.Resolve();
            // If any interface method fails ProxyUtil.CanProxy, nothing is added: no interface
            // entry, methods or properties.
            if (intfTypedef.Methods.Any(m => !ProxyUtil.CanProxy(this.module, m)))
                return; // we can't implement

            // Pushing the interface makes its generic arguments the substitution source for every
            // signature resolved below; the marker pops it on leaving, including on the early
            // return.
            using (genericContext.Push(intfTyperef))
            {
                // An interface already listed is skipped, which also stops repeat work when two
                // base interfaces share an ancestor.
                if (this.implType.Interfaces.Any(intf => TypeComparer.AreEqual(intf, intfTyperef)))
                {
                    return;
                }
                else
                {
                    this.implType.Interfaces.Add(intfTyperef);
                }

                var overrides = new Dictionary<MethodReference, MethodDefinition>();
                foreach (MethodDefinition method in intfTypedef.Methods)
                {
                    MethodDefinition impl = this.ImplementMethod(method, intfTyperef, genericContext);
                    overrides.Add(method, impl);
                }

                foreach (var prop in intfTypedef.Properties)
                {
                    this.CreatePropertyOverride(prop, genericContext, overrides);
                }

                foreach (TypeReference baseIntfTyperef in intfTypedef.Interfaces)
                {
                    if (ProxyUtil.IsVisibleToDerived(this.module, baseIntfTyperef.Resolve()))
                    {
                        // Base interfaces are resolved while this interface is pushed, so
                        // IList<int> leads to ICollection<int> rather than the open
                        // ICollection<T>.
                        this.ImplementInterface(genericContext.Resolve(baseIntfTyperef), genericContext);
                    }
                }
            }
        }

        private MethodDefinition ImplementMethod(MethodDefinition baseMethod, TypeReference baseTypeRef, GenericContext genericContext)
        {
            baseMethod = this.ProjectSignatureTypes(baseMethod, genericContext);
            TypeDefinition baseType = baseTypeRef.Resolve();
            // Interface methods get a unique name and an explicit Overrides entry; base-class
            // methods keep their name and reuse the slot.
            string methodName = baseType.IsInterface ? baseMethod.MakeUniqueName(this.implType.Methods) : baseMethod.Name;

            MethodReference elementMethod = ProxyUtil.CreateReferenceOnTypeSpec(this.module, baseMethod, baseTypeRef);

            // Abstract and HasSecurity are cleared from the copied attributes; the return type
            // starts as Void and is set once the method's context is pushed.
            MethodDefinition implMethod =
                    new MethodDefinition(methodName,
                        baseMethod.Attributes & ~(MethodAttributes.Abstract | MethodAttributes.HasSecurity),
                        this.module.TypeSystem.Void);

            this.implType.Methods.Add(implMethod);
            foreach (var genPara in baseMethod.GenericParameters)
                genPara.Import(implMethod);

            using (genericContext.Push(implMethod))
            {
                implMethod.ReturnType = genericContext.Resolve(baseMethod.ReturnType);

                foreach (var p in baseMethod.Parameters)
                {
                    var paraType = genericContext.Resolve(p.ParameterType);
                    implMethod.Parameters.Add(new ParameterDefinition(paraType));
                }

                if (baseType.IsInterface)
                {
                    implMethod.Overrides.Add(elementMethod.GetElementMethod());
                }
                else
                {
                    implMethod.IsReuseSlot = true;
                }

                // Called with the signature, override link and context already in place; the
                // derived class writes the body.
                this.ImplementMethodCore(implMethod, elementMethod, baseMethod, genericContext);
            }

            implMethod.Body.InitLocals = true;
            // OptimizeMacros rewrites the finished body's instructions into their short forms, so
            // it has to follow ImplementMethodCore.
            implMethod.Body.OptimizeMacros();

            return implMethod;
        }

        private MethodDefinition ProjectSignatureTypes(MethodDefinition method, GenericContext genericContext)
        {
            var retType = WinrtProjection.ProjectType(this.module, method.ReturnType);
            var paraTypes = method.Parameters.Select(p => WinrtProjection.ProjectType(this.module, p.ParameterType))
                                           .ToArray();

            // Reference comparison: the original definition is returned unchanged unless
            // projection produced a different return or parameter type object.
            if (retType == method.ReturnType)
            {
                if (method.Parameters.Select(p => p.ParameterType).SequenceEqual(paraTypes))
                    return method;
            }

            var implMethod =
                new MethodDefinition(method.Name, method.Attributes, this.module.TypeSystem.Void) {
                    DeclaringType = method.DeclaringType
                };

            foreach (var genPara in method.GenericParameters)
                genPara.Import(implMethod);

            implMethod.ReturnType = genericContext.Resolve(retType.ReplaceGenericParameters(implMethod.GenericParameters, GenericParameterType.Method));

            foreach (var paraType in paraTypes)
            {
                implMethod.Parameters.Add(new ParameterDefinition(genericContext.Resolve(paraType.ReplaceGenericParameters(implMethod.GenericParameters, GenericParameterType.Method))));
            }

            return implMethod;
        }

        /// <summary>
        /// Receives the new method, a reference to the base method on the instantiated base type,
        /// and the possibly projected base definition.
        /// </summary>
        protected abstract void ImplementMethodCore(MethodDefinition method, MethodReference baseMethod, MethodDefinition baseMethodDef, GenericContext genericContext);
    }
}
