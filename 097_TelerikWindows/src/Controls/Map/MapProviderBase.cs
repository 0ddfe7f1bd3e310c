namespace Telerik.Windows.Controls.Map
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// A provider of map imagery: its projection, and the commands it offers in the map's mode bar.
    /// </summary>
    public abstract class MapProviderBase : DependencyObject, IDisposable
    {
        protected MapProviderBase()
        {
            this.Commands = new ObservableCollection<CommandDescription>();
            this.CommandBindingCollection = new CommandBindingCollection();
        }

        public event EventHandler SpatialReferenceChanged;

        public event EventHandler<InitializationFaultEventArgs> InitializationFaulted;

        public abstract ISpatialReference SpatialReference { get; }

        public ObservableCollection<CommandDescription> Commands { get; private set; }

        public CommandBindingCollection CommandBindingCollection { get; private set; }

        /// <summary>
        /// Gives a copy of this provider (a provider of the map's mini map) the source that shows <paramref name="uniqueId"/>.
        /// </summary>
        public virtual void SetMapSourceToClone(MapProviderBase clone, string uniqueId)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Offers a command that switches to the source of type <paramref name="sourceType"/>; the command's parameter is
        /// that source's unique id (the type's full name).
        /// </summary>
        protected void RegisterSetSourceCommand(Type sourceType, string text, DataTemplate dataTemplate, Uri imageUri, CanExecuteRoutedEventHandler canExecute, ExecutedRoutedEventHandler executed)
        {
            var description = new CommandDescription
            {
                Command = new RoutedUICommand(text, sourceType.Name, this.GetType()),
                CommandParameter = sourceType.FullName,
                DataTemplate = dataTemplate,
                ImageUri = imageUri
            };
            this.Commands.Add(description);
            this.CommandBindingCollection.Add(new CommandBinding(description.Command, executed, canExecute));
        }

        /// <summary>
        /// Marks the command of the shown source as selected.
        /// </summary>
        protected virtual void SetCommandState(string uniqueId)
        {
            foreach (CommandDescription command in this.Commands)
            {
                command.IsSelected = (command.CommandParameter as string) == uniqueId;
            }
        }

        /// <summary>
        /// Passes this provider's settings on to a copy of it.
        /// </summary>
        protected virtual void InheritParameters(MapProviderBase clone)
        {
        }

        protected void RaiseSpatialReferenceChanged()
        {
            if (this.SpatialReferenceChanged != null)
            {
                this.SpatialReferenceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reports a source that could not be set up as a fault of the provider.
        /// </summary>
        protected void SourceInitializationFaulted(object sender, InitializationFaultEventArgs e)
        {
            if (this.InitializationFaulted != null)
            {
                this.InitializationFaulted(sender, e);
            }
        }
    }
}
