/*
 * Lazily builds one expression runtime and one execution scope per engine. Reading Scope first
 * forces Runtime into existence, because the scope is created as a child of the runtime's global
 * scope.
 */
namespace Telerik.Expressions.Engine
{
    internal class ExpressionEngine
    {
        internal ClrExpressionRuntime Runtime
        {
            get
            {
                // Created on first read and cached in the field, so later reads return the same
                // runtime.
                if (this.runtime == null)
                {
                    this.InitializeRuntime();
                }

                return this.runtime;
            }
        }
        private ClrExpressionRuntime runtime;

        private void InitializeRuntime()
        {
            this.runtime = ClrExpressionRuntime.CreateDefault();
        }

        internal ExpressionExecutionScope Scope
        {
            get
            {
                if (this.scope == null)
                {
                    this.InitializeScope();
                }

                return this.scope;
            }
        }
        private ExpressionExecutionScope scope;

        private void InitializeScope()
        {
            this.scope = this.Runtime.GlobalScope.CreateChildScope();
        }
    }
}
