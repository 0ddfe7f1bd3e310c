namespace Telerik.JustMock.Portable.ProxyGenerator
{
    using System.Linq;
    using Mono.Cecil;

    /// <summary>
    /// Name, generic arity, return and parameter types of a method, the types resolved in the
    /// generic context current when the signature is taken; equal signatures share a virtual slot
    /// or a delegate type.
    /// </summary>
    internal sealed class MethodSignature
    {
        private readonly string name;
        private readonly int genericParameterCount;
        private readonly TypeReference returnType;
        private readonly TypeReference[] parameterTypes;

        internal MethodSignature(MethodDefinition method, GenericContext genericContext)
        {
            this.name = method.Name;
            this.genericParameterCount = method.GenericParameters.Count;
            this.returnType = genericContext.ResolveExternal(method.ReturnType);
            this.parameterTypes = method.Parameters.Select(p => genericContext.ResolveExternal(p.ParameterType)).ToArray();
        }

        public override bool Equals(object obj)
        {
            var other = obj as MethodSignature;
            return other != null
                && this.name == other.name
                && this.genericParameterCount == other.genericParameterCount
                && this.parameterTypes.Length == other.parameterTypes.Length
                && TypeComparer.AreEqual(this.returnType, other.returnType)
                && this.parameterTypes.Zip(other.parameterTypes, TypeComparer.AreEqual).All(eq => eq);
        }

        public override int GetHashCode()
        {
            return this.name.GetHashCode() ^ this.parameterTypes.Length;
        }
    }
}
