namespace Telerik.Windows.Controls.Map
{
    using System;

    /// <summary>
    /// A map source whose imagery comes in tiles. Its unique id is its type's full name, which the providers' mode
    /// commands pass as their parameter.
    /// </summary>
    public abstract class TiledMapSource : IMapSource
    {
        public event EventHandler<InitializationFaultEventArgs> InitializationFaulted;

        public virtual string UniqueId
        {
            get { return this.GetType().FullName; }
        }

        protected virtual void OnInitializationFaulted(InitializationFaultEventArgs e)
        {
            if (this.InitializationFaulted != null)
            {
                this.InitializationFaulted(this, e);
            }
        }
    }
}
