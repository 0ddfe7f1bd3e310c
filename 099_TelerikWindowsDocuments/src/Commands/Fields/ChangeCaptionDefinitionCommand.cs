using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Commands.Fields
{
    /// <summary>
    /// The caption definition to put in the document's caption definitions, under its label.
    /// </summary>
    internal class ChangeCaptionDefinitionCommandContext : DocumentCommandContextBase
    {
        public ChangeCaptionDefinitionCommandContext(RadDocument document, CaptionDefinition captionDefinition)
            : base(document)
        {
            this.CaptionDefinition = captionDefinition;
        }

        public CaptionDefinition CaptionDefinition { get; private set; }

        /// <summary>
        /// Gets or sets the definition the label had before, null when it had none.
        /// </summary>
        public CaptionDefinition OldCaptionDefinition { get; set; }
    }

    /// <summary>
    /// Adds or replaces a caption definition of the document (the caption fields number by it); undo puts the old one
    /// back or takes the new label out.
    /// </summary>
    internal class ChangeCaptionDefinitionCommand : UndoableDocumentCommandBase<ChangeCaptionDefinitionCommandContext>
    {
        protected override void PreserveStateBeforeExecute(ChangeCaptionDefinitionCommandContext context)
        {
            CaptionDefinition old;
            context.Document.CaptionDefinitions.TryGetValue(context.CaptionDefinition.Label, out old);
            context.OldCaptionDefinition = old;
        }

        protected override void ExecuteOverride(ChangeCaptionDefinitionCommandContext context)
        {
            context.Document.CaptionDefinitions[context.CaptionDefinition.Label] = context.CaptionDefinition;
        }

        protected override void UndoOverride(ChangeCaptionDefinitionCommandContext context)
        {
            if (context.OldCaptionDefinition != null)
            {
                context.Document.CaptionDefinitions[context.CaptionDefinition.Label] = context.OldCaptionDefinition;
            }
            else
            {
                context.Document.CaptionDefinitions.Remove(context.CaptionDefinition.Label);
            }
        }
    }
}
