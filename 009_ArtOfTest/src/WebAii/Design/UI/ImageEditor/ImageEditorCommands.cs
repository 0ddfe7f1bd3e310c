/*
 * Groups the image editor's commands: ImageEditorCommands creates one instance of each command
 * class against the same ImageEditorContainer, and views bind to its properties. Capture is
 * enabled whenever an editor is attached, while clear, clear image, save and both draw toggles
 * also require the editor's CanEdit. The two draw toggles take a bool parameter and keep rectangle
 * drawing and text-box drawing from being switched on together.
 */
namespace ArtOfTest.WebAii.Design.UI.ImageEditor
{
    public class ImageEditorCommands
    {
        #region Fields

        readonly ImageEditorContainer associatedImageEditor;
        /// <summary>
        /// Unlike the other commands this field is not readonly, so a derived class can swap the
        /// capture command through the protected setter.
        /// </summary>
        ImageEditorCaptureCommand captureCommand;
        readonly ImageEditorClearCommand clearCommand;
        readonly ImageEditorClearImageCommand clearImageCommand;
        readonly ImageEditorSaveCommand saveCommand;
        readonly ImageEditorToggleDrawRectange drawRectangleCommand;
        readonly ImageEditorToggleDrawTextBox drawTextBoxCommand;

        #endregion Fields

        #region Properties

        public ImageEditorContainer AssociatedImageEditor
        {
            get{ return this.associatedImageEditor; }
        }

        public ImageEditorCaptureCommand CaptureCommand
        {
            get 
            { 
                return this.captureCommand; 
            }

            protected set
            {
                this.captureCommand = value;
            }
        }

        public ImageEditorSaveCommand SaveCommand
        {
            get 
            { 
                return this.saveCommand;
            }
        }

        public ImageEditorClearCommand ClearCommand
        {
            get 
            { 
                return this.clearCommand; 
            }
        }

        public ImageEditorClearImageCommand ClearImageCommand
        {
            get 
            { 
                return this.clearImageCommand; 
            }
        }

        public ImageEditorToggleDrawRectange DrawRectangleCommand
        {
            get
            {
                return drawRectangleCommand;
            }
        }

        public ImageEditorToggleDrawTextBox DrawTextBoxCommand
        {
            get
            {
                return drawTextBoxCommand;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Each command attaches to the editor's events in its base constructor, so all six raise
        /// CanExecuteChanged when the editor's CanEdit or draw state changes.
        /// </summary>
        public ImageEditorCommands(ImageEditorContainer editor)
        {
            this.associatedImageEditor = editor;

            this.captureCommand = new ImageEditorCaptureCommand(editor);
            this.clearCommand = new ImageEditorClearCommand(editor);
            this.clearImageCommand = new ImageEditorClearImageCommand(editor);
            this.saveCommand = new ImageEditorSaveCommand(editor);
            this.drawRectangleCommand = new ImageEditorToggleDrawRectange(editor);
            this.drawTextBoxCommand = new ImageEditorToggleDrawTextBox(editor);
        }

        #endregion Constructors
    }

    //========================================================================

    public class ImageEditorCaptureCommand : ImageEditorCommandBase
    {
        public ImageEditorCaptureCommand(ImageEditorContainer editor)
            : base(editor)
        {
        }

        /// <summary>
        /// No CanExecuteOverride here, so the base rule applies: capturing is allowed whenever an
        /// editor is attached, even while CanEdit is false.
        /// </summary>
        protected override void ExecuteOverride()
        {
            this.AssociatedImageEditor.CaptureDesktop();
        }
    }

    //========================================================================

    public class ImageEditorClearCommand : ImageEditorCommandBase
   {
       public ImageEditorClearCommand(ImageEditorContainer editor)
           : base(editor)
       {
       }

       protected override void ExecuteOverride()
       {
           this.AssociatedImageEditor.ClearCapture();
       }

       /// <summary>
       /// Clearing, like saving and the draw toggles, is enabled only while the editor reports
       /// CanEdit; the editor's CanEditChanged event makes bound controls requery this.
       /// </summary>
       protected override bool CanExecuteOverride()
      {               
            return this.AssociatedImageEditor.CanEdit;
        }
    }

   //========================================================================

   public class ImageEditorClearImageCommand : ImageEditorCommandBase
   {
       public ImageEditorClearImageCommand(ImageEditorContainer editor)
           : base(editor)
       {
       }

       protected override void ExecuteOverride()
       {
           this.AssociatedImageEditor.ClearImageCapture();
       }

       protected override bool CanExecuteOverride()
       {
           return this.AssociatedImageEditor.CanEdit;
       }
   }

    //========================================================================

    public class ImageEditorSaveCommand : ImageEditorCommandBase
    {
        public ImageEditorSaveCommand(ImageEditorContainer editor)
            : base(editor)
        {
        }

        /// <summary>
        /// Saving runs only if the editor's OnCommandExecuting did not cancel; a thrown error is
        /// shown in a dialog and OnCommandExecuted is then not raised.
        /// </summary>
        protected override void ExecuteOverride()
        {
            this.AssociatedImageEditor.WriteNewImage();
        }

        protected override bool CanExecuteOverride()
        {
            return this.AssociatedImageEditor.CanEdit;
        }
    }

    //========================================================================

    public class ImageEditorToggleDrawRectange : ImageEditorCommandBase
    {
        public ImageEditorToggleDrawRectange(ImageEditorContainer editor)
            : base(editor)
        {
        }

        protected override bool CanExecuteOverride()
        {
            return this.AssociatedImageEditor.CanEdit;
        }

        protected override void ExecuteOverride()
        {
            // Anything but a boxed bool, including null or the string True, makes this a no-op,
            // though the base Execute still raises OnCommandExecuted.
            if (this.CurrentExecuteParam != null 
                  && this.CurrentExecuteParam is bool)
            {
                // With true, text-box mode is turned off first, then rectangle mode is turned on,
                // then ShouldDraw runs. With false, only rectangle mode is turned off and the
                // text-box setting is left as it was.
                bool canDrawRect = (bool)this.CurrentExecuteParam;

                // If we are about to draw a rectangle then make sure we are 
                // not drawing a TextBox.
                if (canDrawRect)
                    this.AssociatedImageEditor.CanDrawTextBox = false;

                this.AssociatedImageEditor.CanDrawRectangle = canDrawRect;
                this.AssociatedImageEditor.ShouldDraw();
            }
        }
    }

    //========================================================================

    public class ImageEditorToggleDrawTextBox : ImageEditorCommandBase
    {
        public ImageEditorToggleDrawTextBox(ImageEditorContainer editor)
            : base(editor)
        {
        }

        protected override bool CanExecuteOverride()
        {
            return this.AssociatedImageEditor.CanEdit;
        }

        protected override void ExecuteOverride()
        {
            // Mirror of the rectangle toggle: true turns rectangle mode off before enabling
            // text-box mode, false only disables text-box mode, and a non-bool parameter does
            // nothing.
            if (this.CurrentExecuteParam != null && this.CurrentExecuteParam is bool)
            {
                bool canDrawTextBox = (bool)this.CurrentExecuteParam;

                // If we are about to draw a textbox then make sure we are not
                // drawing a rectangle.
                if (canDrawTextBox)
                    this.AssociatedImageEditor.CanDrawRectangle = false;
                this.AssociatedImageEditor.CanDrawTextBox = canDrawTextBox;
                this.AssociatedImageEditor.ShouldDraw();
            }
        }
    }
}
