/*
 * Builds, once per delegate type, a static helper class whose Invoke(Delegate, object[]) calls
 * that delegate with arguments taken from an object array and returns the result as object.
 * GetCallback keeps emitted types per delegate definition, so EmitBackend runs at most once for
 * each key. The emitted Invoke first unpacks each array element into a typed local. It then casts
 * the first argument to the delegate type, calls its Invoke, boxes the result or pushes null, and
 * writes by-ref locals back into the array before returning.
 */
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Telerik.JustMock.Portable.ProxyGenerator
{
    sealed class CallbackEmitter
    {
        /// <summary>
        /// Keyed by delegate definition; a second request for the same delegate gets the type
        /// already added to the module.
        /// </summary>
        readonly Dictionary<TypeDefinition, TypeDefinition> callbacks = new Dictionary<TypeDefinition, TypeDefinition>();

        internal TypeDefinition GetCallback(ModuleDefinition module, TypeDefinition @delegate)
        {
            TypeDefinition callback;
            if (callbacks.TryGetValue(@delegate, out callback))
                return callback;

            callback = this.EmitBackend(module, @delegate);
            callbacks.Add(@delegate, callback);

            return callback;
        }

        TypeDefinition EmitBackend(ModuleDefinition module, TypeDefinition @delegate)
        {
            // Abstract plus Sealed gives a class that can neither be instantiated nor derived
            // from, holding only the static Invoke; it is named after the delegate's full name
            // inside a fixed namespace.
            var callbackType = new TypeDefinition("Telerik.JustMock.Proxies.Callers", @delegate.FullName, TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            module.Types.Add(callbackType);
            callbackType.BaseType = module.TypeSystem.Object;
            foreach (var genPara in @delegate.GenericParameters)
                genPara.Import(callbackType);

            var invoke = new MethodDefinition("Invoke", MethodAttributes.Public | MethodAttributes.Static, module.TypeSystem.Object);
            callbackType.Methods.Add(invoke);
            invoke.Body.InitLocals = true;
            invoke.Parameters.AddRange(new[] { typeof(System.Delegate), typeof(object[]) }.Select(t => new ParameterDefinition(module.Import(t))));

            var delegateInvoke = @delegate.Methods.Single(m => m.Name == "Invoke");
            var delegateInvokeParas = delegateInvoke.Parameters.Select(p => p.ParameterType.ReplaceGenericParameters(callbackType.GenericParameters, GenericParameterType.Type)).ToArray();
            // One local per parameter; a by-ref parameter gets a local of its element type, whose
            // address is passed at call time.
            var localVars = delegateInvokeParas.Select(t => new VariableDefinition(module.Import(t.IsByReference ? ((ByReferenceType)t).ElementType : t, callbackType))).ToArray();

            invoke.Body.Variables.AddRange(localVars);

            var il = invoke.Body.GetILProcessor();

            for (int i = 0; i < localVars.Length; i++)
            {
                var t = localVars[i];

                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Ldc_I4, i);
                il.Emit(OpCodes.Ldelem_Ref);
                il.Emit(t.VariableType.MustBox() ? OpCodes.Unbox_Any : OpCodes.Castclass, t.VariableType);
                il.Emit(OpCodes.Stloc, t);
            }

            il.Emit(OpCodes.Ldarg_0);

            TypeReference calleeRef = @delegate;
            if (calleeRef.HasGenericParameters)
            {
                var genCalleeRef = new GenericInstanceType(calleeRef);
                foreach (var item in callbackType.GenericParameters)
                    genCalleeRef.GenericArguments.Add(item);
                calleeRef = genCalleeRef;
            }

            il.Emit(OpCodes.Castclass, calleeRef);

            for (int i = 0; i < localVars.Length; i++)
            {
                var paraType = delegateInvokeParas[i];
                var t = localVars[i];
                // Example: for Invoke(int a, ref string b) this loads local 0 by value and local 1
                // by address, so after the call the write-back loop stores the updated string into
                // args[1].
                il.Emit(paraType.IsByReference ? OpCodes.Ldloca : OpCodes.Ldloc, t);
            }

            MethodReference finalInvoke = delegateInvoke;

            if (@delegate.HasGenericParameters)
            {
                // For a generic delegate the call targets Invoke on the instantiated type
                // calleeRef, so a member reference on that instance is built; HasThis marks it as
                // an instance method.
                finalInvoke = new MethodReference("Invoke", module.TypeSystem.Void, calleeRef) { HasThis = true };
                finalInvoke.ReturnType = delegateInvoke.ReturnType;
                foreach (var item in delegateInvoke.Parameters)
                    finalInvoke.Parameters.Add(new ParameterDefinition(item.ParameterType));
            }

            il.Emit(OpCodes.Callvirt, finalInvoke);

            // Leaves the result on the stack as an object: value-type results are boxed, reference
            // results pass as they are, and a void Invoke pushes null.
            if (!TypeComparer.AreEqual(module.TypeSystem.Void, finalInvoke.ReturnType))
            {
                if (finalInvoke.ReturnType.MustBox())
                    il.Emit(OpCodes.Box, module.Import(finalInvoke.ReturnType));
            }
            else
                il.Emit(OpCodes.Ldnull);

            for (int i = 0; i < localVars.Length; i++)
            {
                if (delegateInvokeParas[i].IsByReference)
                {
                    var t = localVars[i];
                    il.Emit(OpCodes.Ldarg_1);
                    il.Emit(OpCodes.Ldc_I4, i);
                    il.Emit(OpCodes.Ldloc, t);
                    if (t.VariableType.MustBox())
                        il.Emit(OpCodes.Box, t.VariableType);

                    il.Emit(OpCodes.Stelem_Ref);
                }
            }

            il.Emit(OpCodes.Ret);

            return callbackType;
        }
    }
}
