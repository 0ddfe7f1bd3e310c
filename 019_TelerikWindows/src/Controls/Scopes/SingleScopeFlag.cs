using System;

namespace Telerik.Windows.Controls.Scopes
{
    /// <summary>
    /// A flag that is set while a scope (using block) is open.
    /// </summary>
    internal interface IScopeFlag
    {
        bool IsActive { get; }

        IDisposable BeginScope();
    }

    /// <summary>
    /// A scope flag for one scope at a time: beginning a scope sets it, disposing the scope clears it.
    /// </summary>
    internal class SingleScopeFlag : IScopeFlag
    {
        public bool IsActive { get; private set; }

        public IDisposable BeginScope()
        {
            this.IsActive = true;
            return new Scope(this);
        }

        private class Scope : IDisposable
        {
            private SingleScopeFlag flag;

            public Scope(SingleScopeFlag flag)
            {
                this.flag = flag;
            }

            public void Dispose()
            {
                if (this.flag != null)
                {
                    this.flag.IsActive = false;
                    this.flag = null;
                }
            }
        }
    }
}
