using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Telerik.Expressions.Engine
{
    /// <summary>
    /// A named variable of a given type that expressions may use.
    /// </summary>
    internal class VariableDefinition
    {
        public VariableDefinition(string name, Type type)
        {
            this.Name = name;
            this.Type = type;
        }

        public string Name { get; private set; }

        public Type Type { get; private set; }
    }

    /// <summary>
    /// A named function that expressions may call, carried out by a static CLR method.
    /// </summary>
    internal class FunctionDefinition
    {
        public FunctionDefinition(string name, MethodInfo method)
        {
            this.Name = name;
            this.Method = method;
        }

        public string Name { get; private set; }

        public MethodInfo Method { get; private set; }
    }

    /// <summary>
    /// The variables and functions seen by expressions; a child scope sees its parents' too.
    /// </summary>
    internal class ExpressionExecutionScope
    {
        private readonly List<VariableDefinition> variables = new List<VariableDefinition>();
        private readonly List<FunctionDefinition> functions = new List<FunctionDefinition>();

        internal ExpressionExecutionScope(ExpressionExecutionScope parent)
        {
            this.Parent = parent;
        }

        public ExpressionExecutionScope Parent { get; private set; }

        public IList<VariableDefinition> Variables
        {
            get { return this.variables; }
        }

        public IList<FunctionDefinition> Functions
        {
            get { return this.functions; }
        }

        public ExpressionExecutionScope CreateChildScope()
        {
            return new ExpressionExecutionScope(this);
        }
    }

    /// <summary>
    /// The runtime of expressions over CLR values: its global scope holds the functions every
    /// expression may call.
    /// </summary>
    internal class ClrExpressionRuntime
    {
        private ClrExpressionRuntime()
        {
            this.GlobalScope = new ExpressionExecutionScope(null);
        }

        public ExpressionExecutionScope GlobalScope { get; private set; }

        /// <summary>
        /// A runtime whose global scope has the math functions (Abs, Max, Round, ...) on doubles.
        /// </summary>
        public static ClrExpressionRuntime CreateDefault()
        {
            var runtime = new ClrExpressionRuntime();
            foreach (MethodInfo method in typeof(Math).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Where(m => m.ReturnType == typeof(double) && m.GetParameters().All(p => p.ParameterType == typeof(double))))
            {
                if (!runtime.GlobalScope.Functions.Any(f => f.Name == method.Name))
                {
                    runtime.GlobalScope.Functions.Add(new FunctionDefinition(method.Name, method));
                }
            }
            return runtime;
        }
    }
}
