/*
 * Rewrites a Mono.Cecil type reference by walking its structure. Visit dispatches on the kind of
 * reference to a virtual hook. The default hooks for array, by-reference, pointer and generic
 * instance types visit their inner types. They rebuild the wrapper only when an inner type comes
 * back as a different object, and otherwise return the input unchanged. Generic parameters and
 * plain types are returned as given, so a subclass changes results by overriding those leaf hooks.
 */
namespace Telerik.JustMock.Portable.ProxyGenerator
{
    using System.Linq;
    using Mono.Cecil;

    internal abstract class TypeVisitor
    {
        internal TypeReference Visit(TypeReference type)
        {
            // Kinds are tested in this order, and a reference matching none of them goes to
            // VisitType.
            var arrayType = type as ArrayType;
            if (arrayType != null)
            {
                return VisitArray(arrayType);
            }
            var byRefType = type as ByReferenceType;
            if (byRefType != null)
            {
                return VisitByRef(byRefType);
            }
            var pointerType = type as PointerType;
            if (pointerType != null)
            {
                return VisitPointer(pointerType);
            }
            var genericInstanceType = type as GenericInstanceType;
            if (genericInstanceType != null)
            {
                return VisitGenericInstance(genericInstanceType);
            }
            var genericParameterType = type as GenericParameter;
            if (genericParameterType != null)
            {
                return VisitGenericParameter(genericParameterType);
            }

            return VisitType(type);
        }

        protected virtual TypeReference VisitType(TypeReference type)
        {
            return type;
        }

        protected virtual TypeReference VisitByRef(ByReferenceType type)
        {
            var elementType = type.ElementType;
            var visitedElementType = this.Visit(elementType);
            // The comparison is by reference. An unchanged element keeps the original wrapper, so
            // visiting a tree with no substitutions returns the very same object.
            if (visitedElementType != elementType)
            {
                return new ByReferenceType(visitedElementType);
            }

            return type;
        }

        protected virtual TypeReference VisitArray(ArrayType type)
        {
            var elementType = type.ElementType;
            var visitedElementType = this.Visit(elementType);
            if (visitedElementType != elementType)
            {
                // A new ArrayType starts as a one-dimension vector, so a multi-dimensional source
                // has its dimensions copied. For int[,], two fresh ArrayDimension entries with the
                // same bounds replace the default one.
                var result = new ArrayType(visitedElementType);
                if (!type.IsVector)
                {
                    result.Dimensions.Clear();
                    foreach (var dim in type.Dimensions)
                    {
                        result.Dimensions.Add(new ArrayDimension(dim.LowerBound, dim.UpperBound));
                    }
                }
                return result;
            }

            return type;
        }

        protected virtual TypeReference VisitPointer(PointerType type)
        {
            var elementType = type.ElementType;
            var visitedElementType = this.Visit(elementType);
            if (visitedElementType != elementType)
            {
                return new PointerType(visitedElementType);
            }

            return type;
        }

        protected virtual TypeReference VisitGenericInstance(GenericInstanceType genericInstanceType)
        {
            if (genericInstanceType.HasGenericArguments)
            {
                // ToArray visits each argument once, and both the comparison and the rebuild read
                // those stored results.
                var visitedArgs = genericInstanceType.GenericArguments.Select(arg => this.Visit(arg)).ToArray();
                if (!visitedArgs.SequenceEqual(genericInstanceType.GenericArguments))
                {
                    // The replacement is built on the resolved definition and takes the visited
                    // arguments in their original order. For example, Dictionary<T, int> with T
                    // visited to string becomes Dictionary<string, int>.
                    var result = new GenericInstanceType(genericInstanceType.Resolve());
                    foreach (var arg in visitedArgs)
                    {
                        result.GenericArguments.Add(arg);
                    }

                    return result;
                }
            }

            return genericInstanceType;
        }

        protected virtual TypeReference VisitGenericParameter(GenericParameter genericParameter)
        {
            return genericParameter;
        }
    }
}
