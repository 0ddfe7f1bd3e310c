/*
 * Decides whether two Mono.Cecil type references denote the same type by their structure rather
 * than by object identity. The public AreEqual checks the kinds in a fixed order: generic
 * parameter, pointer, by-reference, array, then generic instance. It recurses into element types
 * and arguments through the private overloads. Plain types fall back to comparing their resolved
 * definitions by module identity and metadata token.
 */
namespace Telerik.JustMock.Portable.ProxyGenerator
{
    using System.Linq;
    using Mono.Cecil;

    internal static class TypeComparer
    {
        internal static bool AreEqual(TypeReference a, TypeReference b)
        {
            // A mismatch in kind is rejected before each pair of casts, so both casts succeed or
            // both fail.
            if (a.IsGenericParameter != b.IsGenericParameter)
            {
                return false;
            }

            var genericParameterA = a as GenericParameter;
            var genericParameterB = b as GenericParameter;
            if (genericParameterA != null && genericParameterB != null)
            {
                return AreEqual(genericParameterA, genericParameterB);
            }

            if (a.IsPointer != b.IsPointer)
            {
                return false;
            }

            var pointerA = a as PointerType;
            var pointerB = b as PointerType;
            if (pointerA != null && pointerB != null)
            {
                return AreEqual(pointerA.ElementType, pointerB.ElementType);
            }

            if (a.IsByReference != b.IsByReference)
            {
                return false;
            }

            var refA = a as ByReferenceType;
            var refB = b as ByReferenceType;
            if (refA != null && refB != null)
            {
                return AreEqual(refA.ElementType, refB.ElementType);
            }

            if (a.IsArray != b.IsArray)
            {
                return false;
            }

            var arrayA = a as ArrayType;
            var arrayB = b as ArrayType;
            if (arrayA != null && arrayB != null)
            {
                return AreEqual(arrayA, arrayB);
            }

            if (a.IsGenericInstance != b.IsGenericInstance)
            {
                return false;
            }
            var genericInstA = a as GenericInstanceType;
            var genericInstB = b as GenericInstanceType;
            if (genericInstA != null && genericInstB != null)
            {
                return AreEqual(genericInstA, genericInstB);
            }

            var aTypeDef = a.Resolve();
            var bTypeDef = b.Resolve();
            // Two references to one definition share the module's Mvid and the metadata token. If
            // either side fails to resolve, the types count as different.
            if (aTypeDef != null && bTypeDef != null &&
                aTypeDef.Module.Mvid == bTypeDef.Module.Mvid &&
                aTypeDef.MetadataToken == bTypeDef.MetadataToken)
            {
                return
                    aTypeDef.GenericParameters.Zip(bTypeDef.GenericParameters,
                                                   (ga, gb) => AreEqual(ga, gb))
                            .All(db => db);
            }

            return false;
        }

        private static bool AreEqual(ArrayType a, ArrayType b)
        {
            if (!AreEqual(a.ElementType, b.ElementType))
            {
                return false;
            }

            // Rank must match before the zip, since Zip stops at the shorter list. For example,
            // int[] has one dimension and int[,] has two, so they differ here.
            if (a.Dimensions.Count != b.Dimensions.Count)
            {
                return false;
            }

            // Bounds are nullable ints, so an unset bound equals only another unset bound.
            return a.Dimensions.Zip(b.Dimensions, (da, db) => da.LowerBound == db.LowerBound && da.UpperBound == db.UpperBound).All(p => p);
        }

        private static bool AreEqual(GenericInstanceType a, GenericInstanceType b)
        {
            if (!AreEqual(a.ElementType, b.ElementType))
            {
                return false;
            }
            // The element type must match first. The arguments are then compared position by
            // position, so List<int> and List<string> differ at the first argument.
            return a.GenericArguments.Zip(b.GenericArguments, (aa, ab) => AreEqual(aa, ab)).All(f => f);
        }

        private static bool AreEqual(GenericParameter a, GenericParameter b)
        {
            // Parameters match by position and name alone, without comparing their owners. So T at
            // position 0 of two unrelated generics counts as equal.
            return a.Position == b.Position && a.Name == b.Name;
        }
    }
}
