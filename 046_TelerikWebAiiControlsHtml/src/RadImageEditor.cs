using System;
using System.Drawing;
using System.Globalization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps the image editor div. Reads and actions go through the client object returned by $find
    /// for the control's ID.
    /// </summary>
    public class RadImageEditor : HtmlContainerControl
    {
        HtmlFindExpression imageEditorLocator;

        /// <summary>
        /// Constructor to be used by the user.
        /// </summary>
        public RadImageEditor()
            : base()
        {
            InitializeImageEditorLocator();
        }

        /// <summary>
        /// Do not use.
        /// </summary>
        public RadImageEditor(Element element)
            : base(element)
        {
            InitializeImageEditorLocator();
        }

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get { return imageEditorLocator; }
        }

        /// <summary>
        /// Get the JavaScript Find Expression that allows direct access to this artifact Javascript object.
        /// </summary>
        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", this.ID); }
        }

        /// <summary>
        /// Client ID of the RadImageEditor.
        /// </summary>
        public string ClientId
        {
            get { return this.ID; }
        }

        /// <summary>
        /// Gets or sets the width of the ImageEditor.
        /// </summary>
        public int Width
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_width()")).Value;
            }
            set 
            {
                var target = String.Format("set_width('{0}')", value);
                this.CallMethod<String>(target);
            }
        }

        /// <summary>
        /// Gets or sets the height of the ImageEditor.
        /// </summary>
        public int Height
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_height()")).Value;
            }
            set
            {
                var target = String.Format("set_height('{0}')", value);
                this.CallMethod<String>(target);
            }
        }

        /// <summary>
        /// Gets the width of the edited image.
        /// </summary>
        public int ImageWidth
        {
            get
            {
                // The image size comes from the editable image, not from the editor box. Pixel
                // strings such as "250px" are truncated to whole numbers.
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("getEditableImage().get_width()")).Value;
            }
        }

        /// <summary>
        /// Gets the height of the edited image.
        /// </summary>
        public int ImageHeight
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("getEditableImage().get_height()")).Value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this ImageEditor is visible on the web page.
        /// </summary>
        /// <returns>
        ///  A value indicating whether this ImageEditor is visible on the web page.
        /// </returns>  
        public bool Visible
        {
            get
            {
                return this.CallMethod<bool>("get_visible()");
            }
            set
            {
                var target = String.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<String>(target);
            }
        }

        /// <summary>
        /// Checks whether the ImageEditor is resizable.
        /// </summary>
        public bool ResizeEnabled
        {
            get
            {
                return this.CallMethod<bool>("get_enableResize()");
            }
            set
            {
                var target = String.Format("set_enableResize({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<String>(target);
            }
        }
        
        /// <summary>
        /// Check the availability of the Redo operation.
        /// </summary>
        public bool IsRedoAvailable
        {
            get
            {
                return this.CallMethod<bool>("get_isRedoAvailable()");
            }
        }

        /// <summary>
        /// Check the availability of the Undo operation.
        /// </summary>
        public bool IsUndoAvailable
        {
            get
            {
                return this.CallMethod<bool>("get_isUndoAvailable()");
            }
        }

        /// <summary>
        /// Resize the image from the ImageEditor.
        /// </summary>
        /// <param name="width">The width to which to resize the image.</param>
        /// <param name="height">The height to which to resize the image.</param>
        public void ResizeImage(int width, int height)
        {
            // The third argument is always passed as true. Callers cannot choose its value.
            var target = String.Format("resizeImage({0}, {1}, true)", width, height);
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Return the X position of the ImageEditor.
        /// </summary>
        public int Left
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_left()")).Value;
            }
        }

        /// <summary>
        /// Return the Y position of the ImageEditor.
        /// </summary>
        public int Top
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_top()")).Value;
            }
        }

        /// <summary>
        /// Gets the URL of the current editable image.
        /// </summary>
        public string Url
        {
            get
            {
                return this.CallMethod<string>("getEditableImage().get_url()");
            }
        }

        /// <summary>
        /// Gets the URL of the server editable image.
        /// </summary>
        public string ServerUrl
        {
            get
            {
                return this.CallMethod<string>("_serverImageUrl");
            }
        }
        
        /// <summary>
        /// Undoes the last performed operation on the editable image.
        /// </summary>
        public void Undo()
        {
            var target = String.Format("undo()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Undoes a number of image modification actions. 
        /// </summary>
        /// <param name="undoSteps">The number of actions to undo.</param>
        public void Undo(int undoSteps)
        {
            var target = String.Format("undo({0})", undoSteps);
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Redoes the last performed operation on the editable image.
        /// </summary>
        public void Redo()
        {
            var target = String.Format("redo()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Redoes a number of image modification actions.
        /// </summary>
        /// <param name="redoSteps">The number of actions to redo.</param>
        public void Redo(int redoSteps)
        {
            var target = String.Format("redo({0})", redoSteps);
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Rotate the image in the editor.
        /// </summary>
        /// <param name="rotation">The image will rotate to the selected angle.</param>
        public void Rotate(ImageEditorRotation rotation)
        {
            // The enum's numeric value is passed to the client as the angle, so the member values
            // must equal the angles the client expects.
            var target = String.Format("rotateImage({0}, true)", (int)rotation);
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Rotate the image to the left with 90 degrees.
        /// </summary>
        public void RotateLeft()
        {
            var target = String.Format("rotateLeft90()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Rotate the image to the right with 90 degrees.
        /// </summary>
        public void RotateRight()
        {
            var target = String.Format("rotateRight90()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Gets the angle of the rotated image.
        /// </summary>
        public int RotationAngle
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("getEditableImage().get_rotationAngle()")).Value;
            }
        }

        /// <summary>
        /// Flip backward horizontally the image in the editor.
        /// </summary>
        public void FlipHorizontally()
        {
            var target = String.Format("flipHorizontal()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Flip backward vertically the image in the editor.
        /// </summary>
        public void FlipVertically()
        {
            var target = String.Format("flipVertical()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Gets the flip direction of the image.
        /// </summary>
        public ImageEditorFlip FlipMode
        {
            get
            {
                // The client's numeric flip direction is cast straight to the enum without a range
                // check. An unknown number therefore yields an undefined enum value rather than an
                // error.
                return (ImageEditorFlip)this.CallMethod<int>("getEditableImage().get_flipDirection()");
            }
        }

        /// <summary>
        /// Save the edited image on client.
        /// </summary>
        public void SaveOnClient()
        {
            var target = String.Format("saveImageOnClient()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Save the edited image on client with selected name.
        /// </summary>
        /// <param name="name">Name that the user want to give to the image.</param>
        public void SaveOnClient(string name)
        {
            // The name is wrapped in single quotes, so the client receives it as a string literal.
            var target = String.Format("saveImageOnClient('{0}')", name);
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Save the edited image on server.
        /// </summary>
        public void SaveOnServer()
        {
            var target = String.Format("saveImageOnServer()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Exports the edited image on the server with a specified name and extension. 
        /// The optional second parameter allows indicating whether the exported image will overwrite any image with the same name and extension in the export folder.
        /// </summary>
        /// <param name="name">Name of the image that will be exported on server.</param>
        /// <param name="extension">Extension that will be added to the image name.</param>
        /// <param name="overwrite">If the file is the same with an existing file, this param indicate if old file will be overwrite or not.</param>
        public void ExportOnServer(string name, string extension, bool overwrite)
        {
            // Both values are wrapped in single quotes so that they become string literals in the
            // options object. For example, name "a" and extension "png" give {name:'a',ext:'png'}.
            name = "'" + name + "'";
            extension = "'" + extension + "'";
            string target = "";
            if (overwrite)
            {
                 // The doubled braces escape String.Format and emit literal { and } around the
                 // options object.
                 target = String.Format("saveImageOnServer({{name:{0},ext:{1}}},true)", name, extension);
            }
            else
            {
                 target = String.Format("saveImageOnServer({{name:{0},ext:{1}}},false)", name, extension);
            }
             
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Exports the edited image on the client with a specified name and extension. 
        /// The optional second parameter specifies whether the exported image will overwrite any image with the same name and extension in the export folder.
        /// </summary>
        /// <param name="name">Name of the image that will exported on client.</param>
        /// <param name="extension">Extension that will be added to the image name.</param>
        /// <param name="overwrite">If the file is the same with an existing file, this param indicate if old file will be overwrite or not.</param>
        public void ExportOnClient(string name, string extension, bool overwrite)
        {
            name = "'" + name + "'";
            extension = "'" + extension + "'";
            string target = "";
            if (overwrite)
            {
                target = String.Format("saveImageOnClient({{name:{0},ext:{1}}},true)", name, extension);
            }
            else
            {
                 target = String.Format("saveImageOnClient({{name:{0},ext:{1}}},false)", name, extension);
            }
             
            this.CallMethod<string>(target);
        }


        /// <summary>
        /// Save the edited image on server woth selected name.
        /// </summary>
        /// <param name="name">Name of the image that will exported on server.</param>
        public void SaveOnServer(string name)
        {
            // As with SaveOnClient(name), the name is wrapped in single quotes and passed as a
            // string literal.
            var target = String.Format("saveImageOnServer('{0}')", name);
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Zoom in the editable image.
        /// </summary>
        public void ZoomIn()
        {
            var target = String.Format("zoomIn()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Zoom out the editable image.
        /// </summary>
        public void ZoomOut()
        {
            var target = String.Format("zoomOut()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Zoom to a certain percentage.
        /// </summary>
        /// <param name="percentage">Percentage to which to zoom the image.</param>
        public void ZoomImage(int percentage)
        {
            var target = String.Format("zoomImage({0})", percentage);
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Display the entire image based on the available canvas size.
        /// </summary>
        public void ZoomBestFit()
        {
            var target = String.Format("zoomBestFit()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Zoom the image to its actual size.
        /// </summary>
        public void ZoomActualSize()
        {
            // 100 percent is treated as actual size.
            var target = String.Format("zoomImage(100)");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Gets the current zoom level of the image.
        /// </summary>
        public int ZoomLevel
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("getEditableImage().get_zoomLevel()")).Value;
            }
        }

        /// <summary>
        /// Resets editable image to its original state.
        /// </summary>
        public void ResetImage()
        {
            var target = String.Format("resetChanges()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Choose one of the options from the toolbar.
        /// </summary>
        public void SelectOptionFromToolbar(ImageEditorTool tool)
        {
            // The enum member name is sent as the command name, so member names must match the
            // client's command names.
            var target = String.Format("fire('{0}')", tool.ToString());
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Close the current tool dialog.
        /// </summary>
        public void CloseCurrentToolDialog()
        {
            var target = String.Format("get_currentToolWidget().close()");
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Gets the name of the selected toolbar.
        /// </summary>
        public string CurrentToolDialogName
        {
            get
            {
                return this.CallMethod<string>("get_currentToolWidget().get_name()");
            }
        }

        /// <summary>
        /// Enable or disable the tool specified.
        /// </summary>
        /// <param name="tool">Tool to enable or disable.</param>
        /// <param name="isEnabled">Indicate if the selected tool will be enabled or not.</param>
        public void ToolEnable(ImageEditorTool tool, bool isEnabled)
        {
            // The tool's enum name is used as a property of get_tools(). A name that the client
            // does not have makes the script fail.
            var target = String.Format("get_tools().{0}.set_enabled({1})", tool.ToString(), isEnabled.ToString().ToLower(CultureInfo.CurrentCulture));
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Make a tool visible in the image editor's toolbar.
        /// </summary>
        /// <param name="tool">Tool to be shown.</param>
        public void ShowTool(ImageEditorTool tool)
        {
            var target = String.Format("get_tools().{0}.show()", tool.ToString());
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Make a tool invisible in the image editor's toolbar.
        /// </summary>
        /// <param name="tool">Tool to be hidden.</param>
        public void HideTool(ImageEditorTool tool)
        {
            var target = String.Format("get_tools().{0}.hide()", tool.ToString());
            this.CallMethod<string>(target);
        }

        /// <summary>
        /// Adds text on the image in the editor.
        /// </summary>
        /// <param name="text">The text that should be added to the image.</param>
        public void SetText(string text)
        {
            // The text is placed inside single quotes unescaped, so a quote in the text ends the
            // literal. The text is added at position 0,0.
            string script = String.Format(@"var $IE = Telerik.Web.UI.ImageEditor; var text = new $IE.ImageText(); text.set_text('{0}'); $find('{1}').addTextToImage(0,0,text)", text, this.ID);
            OwnerBrowser.Actions.InvokeScript(script);
        }

        /// <summary>
        /// Adds text with specified horizontal and vertical paddings on the image in the editor.
        /// </summary>
        /// <param name="text">The text to add to the image.</param>
        /// <param name="x">Horizontal padding.</param>
        /// <param name="y">Vertical padding.</param>
        /// <param name="fontFamily">Font to add to the text.</param>
        /// <param name="fontSize">Font size.</param>
        /// <param name="color">Color. Can be represented by #-nnn or by color name.</param>
        public void SetText(string text, int x, int y, string fontFamily, int fontSize, string color)
        {
            // The placeholder numbering does not follow argument order. {1} is the ID, {2} and {3}
            // are the position, and {4} to {6} are the font family, size and color.
            string script = String.Format("var $IE = Telerik.Web.UI.ImageEditor; var text = new $IE.ImageText(); text.set_text('{0}'); text.set_fontFamily('{4}'); text.set_fontSize({5}); text.set_color('{6}'); $find('{1}').addTextToImage({2},{3},text)", text, this.ID, x, y, fontFamily, fontSize, color);
            OwnerBrowser.Actions.InvokeScript(script);
        }

        /// <summary>
        /// Gets or sets the opacity of the image. Range is between 0 and 100.
        /// </summary>
        public int Opacity
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("getEditableImage().get_opacity()")).Value;
            }
            set 
            {
                // The opacity range is 0 to 100 according to the summary. No range is checked
                // here.
                var target = String.Format("changeImageOpacity({0})", value);
                this.CallMethod<string>(target);
            }
        }
                
        /// <summary>
        /// Gets the width of the crop box.
        /// </summary>
        public int CropBoxWidth
        {
            get
            {
                // The crop box is read from the current tool widget, so the crop dialog must be
                // open or the script fails.
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_currentToolWidget()._cropBox.getBounds().width")).Value;
            }
        }
        
        /// <summary>
        /// Gets the height of the crop box.
        /// </summary>
        public int CropBoxHeight
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_currentToolWidget()._cropBox.getBounds().height")).Value;
            }
        }

        /// <summary>
        /// Gets the X position of the crop box.
        /// </summary>
        public int CropBoxX
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_currentToolWidget()._cropBox.getBounds().x")).Value;
            }
        }

        /// <summary>
        /// Gets the Y position of the crop box.
        /// </summary>
        public int CropBoxY
        {
            get
            {
                return (Int32)System.Web.UI.WebControls.Unit.Parse(this.CallMethod<string>("get_currentToolWidget()._cropBox.getBounds().y")).Value;
            }
        }

        /// <summary>
        /// Changes the position and dimensions of the image crop box using the specified coordinates and dimensions.
        /// </summary>
        /// <param name="x">The X position.</param>
        /// <param name="y">The Y position.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public void CropBoxSet(int x, int y, int width, int height)
        {
            // The bounds are passed in the order x, y, width, height, and they replace the crop
            // box position and size together.
            string script = String.Format("var newBounds  = new Sys.UI.Bounds({0},{1},{2},{3}); $find('{4}').get_currentToolWidget()._cropBox.setBounds(newBounds)", x, y, width, height, this.ID);
            OwnerBrowser.Actions.InvokeScript(script);
        }

        /// <summary>
        /// Gets the mode in which the RadImageEditor is running.
        /// </summary>
        public ImageEditorMode Mode
        {
            get
            {
                // The client's numeric canvas mode is cast to the enum without validation.
                return (ImageEditorMode)this.CallMethod<int>("get_canvasMode()");
            }
        }

        /// <summary>
        /// Initializes a new instance of the RadControlAssert class.
        /// </summary>
        /// <returns>
        /// RadControlAssert control.
        /// </returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
        }

        private void InitializeImageEditorLocator()
        {
            // The pattern matches by partial class, so any div whose class contains RadImageEditor
            // qualifies.
            this.imageEditorLocator = new HtmlFindExpression(new string[] { "class=~RadImageEditor", "TagName=div" });
        }
    }
}
