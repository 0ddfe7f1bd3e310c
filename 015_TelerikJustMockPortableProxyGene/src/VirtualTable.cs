/*
 * Builds a map of virtual-method slots for a type and its base chain, keyed by method signature.
 * Each slot lists the methods that fill it, from most derived to least. The constructor walks the
 * chain from the given type upward, pushing each type onto the generic context so signatures
 * resolve in that type's terms. ApplyDerivedType can later put a type in front of the chain.
 * Implementations is derived lazily from the slots, and GetSlotsToOverride walks the chain again
 * to report which slots each level implements.
 */
namespace Telerik.JustMock.Portable.ProxyGenerator
{
    using System.Collections.Generic;
    using System.Linq;
    using Mono.Cecil;

    internal sealed class VirtualTable
    {
        private readonly ModuleDefinition module;

        internal VirtualTable(ModuleDefinition module, TypeReference type, GenericContext genericContext)
        {
            this.module = module;
            this.ApplyTypeChain(type, genericContext);
        }

        /// <summary>
        /// Built lazily and reset by every Apply call. Each method in a slot maps to the first entry
        /// of that slot's succession.
        /// </summary>
        private Dictionary<MethodReference, MethodDefinition> implementations;
        /// <summary>
        /// Example: a slot holding [C.Foo, B.Foo, A.Foo] yields three entries, and each of them
        /// points at C.Foo.
        /// </summary>
        internal Dictionary<MethodReference, MethodDefinition> Implementations
        {
            get
            {
                if (this.implementations == null)
                {
                    this.implementations = new Dictionary<MethodReference, MethodDefinition>();
                    foreach (var slot in this.Overrides.Values)
                    {
                        var implementationTarget = slot.Succession.First();
                        foreach (var slotMetod in slot.Succession)
                        {
                            this.implementations[slotMetod] = implementationTarget;
                        }
                    }
                }

                return this.implementations;
            }
        }

        internal readonly Dictionary<MethodSignature, Slot> Overrides = new Dictionary<MethodSignature, Slot>();

        private void ApplyBaseType(TypeReference typeref, GenericContext genericContext)
        {
            foreach (var method in typeref.Resolve().Methods)
            {
                if (method.IsVirtual && ProxyUtil.CanProxy(this.module, method))
                {
                    var methodSignature = new MethodSignature(method, genericContext);
                    Slot slot;
                    if (!this.Overrides.TryGetValue(methodSignature, out slot))
                    {
                        slot = new Slot();
                        this.Overrides[methodSignature] = slot;
                    }

                    // Types arrive derived first, so once a slot ends with a new-slot method, the
                    // slot is closed. A same-signature method from a further base declares a
                    // separate virtual and is left out.
                    if (!slot.Succession.Any() || !slot.Succession.Last().IsNewSlot)
                    {
                        // The first type to contribute keeps ImplementedBy, so it holds the most
                        // derived type filling the slot.
                        if (slot.ImplementedBy == null)
                        {
                            slot.ImplementedBy = typeref;
                        }

                        slot.Succession.Add(method);
                    }
                }
            }

            // LAZY: ignore any cached implementations.
            this.implementations = null;
        }

        internal void ApplyDerivedType(TypeReference typeref, GenericContext genericContext)
        {
            foreach (var method in typeref.Resolve().Methods)
            {
                if (method.IsVirtual && ProxyUtil.CanProxy(this.module, method))
                {
                    var methodSignature = new MethodSignature(method, genericContext);

                    Slot slot;
                    // A new-slot method hides the inherited one, so it gets a fresh slot that
                    // replaces the old dictionary entry. An override instead joins the existing
                    // slot at the front.
                    if (method.IsNewSlot || !this.Overrides.TryGetValue(methodSignature, out slot))
                    {
                        slot = new Slot();
                        this.Overrides[methodSignature] = slot;
                    }

                    slot.ImplementedBy = typeref;
                    slot.Succession.Insert(0, method);
                }
            }

            // LAZY: ignore any cached implementations.
            this.implementations = null;
        }

        internal IEnumerable<Slot> GetSlotsToOverride(TypeReference typeref, TypeReference resolvedTyperef, GenericContext genericContext)
        {
            // This is an iterator, so the context push lasts until enumeration ends or the
            // enumerator is disposed. ResolvedImplementedBy is set only on slots that are actually
            // enumerated.
            using (genericContext.Push(genericContext.Resolve(typeref)))
            {
                var typedef = typeref.Resolve();

                var genericType = typeref as GenericInstanceType;

                // Slots are matched to this level by comparing ImplementedBy with the same
                // base-type reference the chain walk recorded. Each match is tagged with the
                // resolved type as it is yielded.
                foreach (var slot in from slot in this.Overrides.Values
                                     where slot.CanOverride && slot.ImplementedBy == typeref
                                     select slot)
                {
                    slot.ResolvedImplementedBy = resolvedTyperef;
                    yield return slot;
                }

                if (typedef.BaseType != null)
                {
                    var resolvedBaseType = typedef.BaseType;
                    var resolvedGenericType = resolvedBaseType as GenericInstanceType;
                    // When both the visited type and its base are generic instances, the base is
                    // rebuilt from its own arguments. It is then resolved through the pushed
                    // context, so arguments that refer to the derived type's parameters become
                    // concrete.
                    if (resolvedGenericType != null && genericType != null)
                    {
                        var newInstType = new GenericInstanceType(typedef.BaseType.Resolve());
                        foreach (var arg in resolvedGenericType.GenericArguments)
                        {
                            newInstType.GenericArguments.Add(arg);
                        }

                        resolvedBaseType = genericContext.Resolve(newInstType);
                    }

                    foreach (var slot in this.GetSlotsToOverride(typedef.BaseType, resolvedBaseType, genericContext))
                    {
                        yield return slot;
                    }
                }
            }
        }

        private void ApplyTypeChain(TypeReference type, GenericContext genericContext)
        {
            using (genericContext.Push(genericContext.Resolve(type)))
            {
                this.ApplyBaseType(type, genericContext);

                var typedef = type.Resolve();
                if (typedef.BaseType != null)
                {
                    this.ApplyTypeChain(typedef.BaseType, genericContext);
                }
            }
        }

        internal class Slot
        {
            internal readonly List<MethodDefinition> Succession = new List<MethodDefinition>();

            internal TypeReference ImplementedBy { get; set; }

            internal TypeReference ResolvedImplementedBy { get; set; }

            internal bool CanOverride
            {
                get
                {
                    // A sealed most-derived method closes the slot to any further override.
                    return !this.MethodToOverride.IsFinal;
                }
            }

            internal MethodDefinition MethodToOverride
            {
                get
                {
                    // A slot is created only right before a method is added to it, so Succession
                    // is never empty and First does not throw.
                    return this.Succession.First();
                }
            }
        }
    }
}
