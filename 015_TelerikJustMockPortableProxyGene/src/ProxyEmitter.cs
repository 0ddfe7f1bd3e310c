using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Telerik.JustMock.Portable.ProxyGenerator
{
    /// <summary>
    /// Emits the proxy of one mocked type: a class deriving from the mocked class (or from object
    /// for an interface) that implements the mocked interface, the additional interfaces and the
    /// mixin interfaces. Mixin methods forward to the mixin object given to the constructor; every
    /// other method hands its MethodBase, its arguments and a delegate to the original
    /// implementation (null when there is none) to the mixin's Intercept, and returns its result.
    /// </summary>
    sealed class ProxyEmitter : ImplementationEmitterBase
    {
        /// <summary>
        /// Shared so that one static caller is emitted per delegate type.
        /// </summary>
        static readonly CallbackEmitter callbackEmitter = new CallbackEmitter();

        /// <summary>
        /// Appended to every proxy name, since one type may be proxied with several interface sets.
        /// </summary>
        static int proxyTypeCounter = 0;

        readonly TypeDefinition mockedType;
        readonly TypeReference[] baseInterfaces;
        readonly IList<TypeReference> additionalInterfaces;
        readonly Dictionary<TypeDefinition, FieldReference> mixinFields = new Dictionary<TypeDefinition, FieldReference>();
        MethodReference interceptMethod;

        internal ProxyEmitter(ModuleDefinition module, TypeDefinition mockedType, TypeReference[] baseInterfaces, IList<TypeReference> additionalInterfaces)
            : base(CreateProxyType(module, mockedType))
        {
            this.mockedType = mockedType;
            this.baseInterfaces = baseInterfaces;
            this.additionalInterfaces = additionalInterfaces;
        }

        internal TypeDefinition ProxyType
        {
            get { return this.implType; }
        }

        static TypeDefinition CreateProxyType(ModuleDefinition module, TypeDefinition mockedType)
        {
            var name = string.Format("{0}Proxy{1}", mockedType.Name.Split('`')[0], proxyTypeCounter++);
            if (mockedType.HasGenericParameters)
                name += "`" + mockedType.GenericParameters.Count;

            var proxyType = new TypeDefinition("Telerik.JustMock.Proxies", name,
                TypeAttributes.Public | TypeAttributes.Class | TypeAttributes.BeforeFieldInit);
            module.Types.Add(proxyType);

            foreach (var genPara in mockedType.GenericParameters)
                genPara.Import(proxyType);

            if (mockedType.IsInterface)
            {
                proxyType.BaseType = module.TypeSystem.Object;
            }
            else
            {
                proxyType.BaseType = InstantiateOver(module.Import(mockedType), proxyType);
            }

            return proxyType;
        }

        /// <summary>
        /// An open generic type as seen from the proxy: instantiated over the proxy's own generic
        /// parameters.
        /// </summary>
        static TypeReference InstantiateOver(TypeReference type, TypeDefinition proxyType)
        {
            if (!type.HasGenericParameters)
                return type;

            var instance = new GenericInstanceType(type);
            foreach (var genPara in proxyType.GenericParameters)
                instance.GenericArguments.Add(genPara);
            return instance;
        }

        internal void Emit()
        {
            foreach (var mixin in this.baseInterfaces)
            {
                var field = new FieldDefinition("mixin_" + mixin.Name, FieldAttributes.Private, this.module.Import(mixin));
                this.implType.Fields.Add(field);
                // In a generic proxy the field is reached through the proxy instantiated over its
                // own parameters.
                var fieldRef = this.implType.HasGenericParameters
                    ? new FieldReference(field.Name, field.FieldType, InstantiateOver(this.implType, this.implType))
                    : field;
                this.mixinFields.Add(mixin.Resolve(), fieldRef);
            }

            var mockMixin = this.baseInterfaces[0].Resolve();
            this.interceptMethod = this.module.Import(mockMixin.Methods.First(m => m.Name == "Intercept"));

            this.EmitConstructors();

            this.ImplementBaseType();

            var genericContext = new GenericContext(this.module, this.implType);
            if (this.mockedType.IsInterface)
                this.ImplementInterface(InstantiateOver(this.module.Import(this.mockedType), this.implType), genericContext);

            foreach (var iface in this.additionalInterfaces.Concat(this.baseInterfaces))
                this.ImplementInterface(iface, genericContext);
        }

        /// <summary>
        /// One constructor per base constructor a derived type can call, with the mixin object in
        /// front of the base constructor's parameters. The mixin fields are set before the base
        /// constructor runs, so virtual calls it makes are intercepted too.
        /// </summary>
        void EmitConstructors()
        {
            var baseType = this.implType.BaseType;
            var baseCtors = this.mockedType.IsInterface
                ? new[] { this.module.TypeSystem.Object.Resolve().Methods.First(m => m.IsConstructor && !m.IsStatic && m.Parameters.Count == 0) }
                : this.mockedType.Methods.Where(m => m.IsConstructor && !m.IsStatic && this.module.IsVisibleToDerived(m) && this.module.CanProxy(m)).ToArray();

            var genericContext = new GenericContext(this.module, this.implType);
            foreach (var baseCtor in baseCtors)
            {
                var ctor = new MethodDefinition(".ctor",
                    MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName,
                    this.module.TypeSystem.Void);
                this.implType.Methods.Add(ctor);
                ctor.Parameters.Add(new ParameterDefinition("mixin", ParameterAttributes.None, this.module.TypeSystem.Object));
                using (genericContext.Push(baseType))
                {
                    foreach (var p in baseCtor.Parameters)
                        ctor.Parameters.Add(new ParameterDefinition(p.Name, p.Attributes, genericContext.Resolve(p.ParameterType)));
                }

                var il = ctor.Body.GetILProcessor();
                foreach (var field in this.mixinFields.Values)
                {
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldarg_1);
                    il.Emit(OpCodes.Castclass, field.FieldType);
                    il.Emit(OpCodes.Stfld, field);
                }

                il.Emit(OpCodes.Ldarg_0);
                for (var i = 1; i < ctor.Parameters.Count; i++)
                    il.Emit(OpCodes.Ldarg, ctor.Parameters[i]);
                il.Emit(OpCodes.Call, this.module.CreateReferenceOnTypeSpec(baseCtor, baseType));
                il.Emit(OpCodes.Ret);
            }
        }

        protected override void ImplementMethodCore(MethodDefinition method, MethodReference baseMethod, MethodDefinition baseMethodDef, GenericContext genericContext)
        {
            FieldReference mixinField;
            if (this.mixinFields.TryGetValue(baseMethodDef.DeclaringType, out mixinField))
                this.EmitForwarder(method, baseMethod, mixinField);
            else
                this.EmitInterceptor(method, baseMethod, baseMethodDef, genericContext);
        }

        void EmitForwarder(MethodDefinition method, MethodReference baseMethod, FieldReference mixinField)
        {
            var il = method.Body.GetILProcessor();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, mixinField);
            foreach (var p in method.Parameters)
                il.Emit(OpCodes.Ldarg, p);
            il.Emit(OpCodes.Callvirt, baseMethod);
            il.Emit(OpCodes.Ret);
        }

        void EmitInterceptor(MethodDefinition method, MethodReference baseMethod, MethodDefinition baseMethodDef, GenericContext genericContext)
        {
            var objectType = this.module.TypeSystem.Object;
            var args = new VariableDefinition(new ArrayType(objectType));
            method.Body.Variables.Add(args);
            var il = method.Body.GetILProcessor();

            il.Emit(OpCodes.Ldc_I4, method.Parameters.Count);
            il.Emit(OpCodes.Newarr, objectType);
            il.Emit(OpCodes.Stloc, args);
            for (var i = 0; i < method.Parameters.Count; i++)
            {
                var paraType = method.Parameters[i].ParameterType;
                il.Emit(OpCodes.Ldloc, args);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldarg, method.Parameters[i]);
                if (paraType.IsByReference)
                {
                    paraType = ((ByReferenceType)paraType).ElementType;
                    il.Emit(OpCodes.Ldobj, paraType);
                }
                if (paraType.MustBox())
                    il.Emit(OpCodes.Box, paraType);
                il.Emit(OpCodes.Stelem_Ref);
            }

            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, this.mixinFields[this.baseInterfaces[0].Resolve()]);
            il.Emit(OpCodes.Ldtoken, baseMethod);
            il.Emit(OpCodes.Ldtoken, baseMethod.DeclaringType);
            il.Emit(OpCodes.Call, this.module.Import(typeof(System.Reflection.MethodBase).GetMethod("GetMethodFromHandle", new[] { typeof(System.RuntimeMethodHandle), typeof(System.RuntimeTypeHandle) })));
            il.Emit(OpCodes.Ldloc, args);
            if (baseMethodDef.IsAbstract)
                il.Emit(OpCodes.Ldnull);
            else
                this.EmitCallOriginal(il, method, baseMethod, genericContext);
            il.Emit(OpCodes.Callvirt, this.interceptMethod);

            if (TypeComparer.AreEqual(method.ReturnType, this.module.TypeSystem.Void))
                il.Emit(OpCodes.Pop);
            else
                il.Emit(OpCodes.Unbox_Any, method.ReturnType);

            // By-ref arguments are written back from the array after the call.
            for (var i = 0; i < method.Parameters.Count; i++)
            {
                var paraType = method.Parameters[i].ParameterType;
                if (!paraType.IsByReference)
                    continue;
                paraType = ((ByReferenceType)paraType).ElementType;
                il.Emit(OpCodes.Ldarg, method.Parameters[i]);
                il.Emit(OpCodes.Ldloc, args);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldelem_Ref);
                il.Emit(OpCodes.Unbox_Any, paraType);
                il.Emit(OpCodes.Stobj, paraType);
            }

            il.Emit(OpCodes.Ret);
        }

        /// <summary>
        /// Pushes a delegate bound to this proxy that calls the base implementation non-virtually,
        /// of a delegate type made for the method's signature; the static caller for that delegate
        /// type is emitted along with it.
        /// </summary>
        void EmitCallOriginal(ILProcessor il, MethodDefinition method, MethodReference baseMethod, GenericContext genericContext)
        {
            var delegateType = this.module.CreateDelegateType(method, method, genericContext);
            callbackEmitter.GetCallback(this.module, delegateType);

            TypeReference delegateRef = delegateType;
            if (delegateType.HasGenericParameters)
            {
                var instance = new GenericInstanceType(delegateType);
                foreach (var genPara in this.implType.GenericParameters.Concat(method.GenericParameters))
                    instance.GenericArguments.Add(genPara);
                delegateRef = instance;
            }

            var ctor = new MethodReference(".ctor", this.module.TypeSystem.Void, delegateRef) { HasThis = true };
            ctor.Parameters.Add(new ParameterDefinition(this.module.TypeSystem.Object));
            ctor.Parameters.Add(new ParameterDefinition(this.module.TypeSystem.IntPtr));

            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldftn, baseMethod);
            il.Emit(OpCodes.Newobj, ctor);
        }
    }
}
