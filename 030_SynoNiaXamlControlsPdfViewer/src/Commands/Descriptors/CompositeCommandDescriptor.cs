namespace SynoNia.Xaml.Controls.PdfViewer.Commands.Descriptors
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines a <see cref="CommandDescriptorBase"/> that depends on the <see cref="FixedDocumentViewerMode" />.
    /// </summary>
    public abstract class CompositeCommandDescriptor<T> : CommandDescriptorBase
    {
        /// <summary>
        /// Maps each key, such as a viewer mode, to the command that runs for it; at most one
        /// command per key.
        /// </summary>
        private readonly Dictionary<T, FixedDocumentViewerCommandBase> commands;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeCommandDescriptor{T}"/> class with an array of key value pairs.
        /// </summary>
        /// <param name="isEnabled">Determines whether the descriptor is enabled or not.</param>
        /// <param name="data">The keys and the commands.</param>
        public CompositeCommandDescriptor(bool isEnabled, params KeyValuePair<T, FixedDocumentViewerCommandBase>[] data)
            : base(isEnabled)
        {
            this.commands = new Dictionary<T, FixedDocumentViewerCommandBase>();
            // Dictionary.Add throws on a repeated key, so passing two pairs with the same key
            // fails at construction instead of silently keeping one.
            foreach (KeyValuePair<T, FixedDocumentViewerCommandBase> item in data)
            {
                this.commands.Add(item.Key, item.Value);
            }
        }

        protected void OnCommandChanged()
        {
            // Derived classes call this when the key they switch on changes, so bindings to
            // Command pick up the command for the new key.
            this.OnPropertyChanged(nameof(Command));
        }

        protected FixedDocumentViewerCommandBase GetCommand(T key)
        {
            FixedDocumentViewerCommandBase command;
            // A key with no registered command yields null rather than throwing, so a derived
            // Command must handle null for unmapped modes.
            this.commands.TryGetValue(key, out command);
            return command;
        }
    }
}
