using System.Drawing;
using System.IO;


namespace ArtOfTest.WebAii.Design.UI.ImageEditor
{
    /// <summary>
    /// Base class for image capture view models.
    /// </summary>
    public class ImageCaptureViewModelBase : PropertyChangeNotification
    {
        /// <summary>
        /// Derived view models override these; ImageSource yields null unless overridden.
        /// </summary>
        public virtual bool CanEdit { get; set; }
        public virtual Bitmap NewImage { get; set; }
        public virtual Stream ImageSource { get { return null; } }
    }
}
