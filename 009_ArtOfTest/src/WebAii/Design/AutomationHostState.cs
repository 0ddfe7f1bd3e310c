using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ArtOfTest.Common;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The state of the automation host (a browser or an application window) captured when a step fails: its DOM,
    /// its image, or both, as the capture mode says. The execution engine hands it to the step's ExecutionException.
    /// The DOM and image can be written to files (CacheDataToDisk, or into a result's resource folder by the step
    /// result); DomFilePath and ImageFilePath then name them, and only the paths travel with a saved result.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class AutomationHostState : IAutomationHostState
    {
        [NonSerialized]
        private Image image;

        public AutomationHostState()
        {
        }

        public AutomationHostState(string dom, Image image, BrowserStateCaptureMode mode, TechnologyType technologyType, string message)
        {
            // A capture keeps only what its mode asks for.
            Dom = mode != BrowserStateCaptureMode.ImageOnly ? dom : null;
            this.image = mode != BrowserStateCaptureMode.DomOnly ? image : null;
            Mode = mode;
            TechnologyType = technologyType;
            Message = message;
        }

        public string Dom { get; private set; }

        public Image Image
        {
            get { return image; }
        }

        [JsonProperty]
        public BrowserStateCaptureMode Mode { get; set; }

        [JsonProperty]
        public TechnologyType TechnologyType { get; set; }

        [JsonProperty]
        public string Message { get; set; }

        /// <summary>
        /// The file that holds the DOM, relative to the results folder once the result's resources are saved.
        /// </summary>
        [JsonProperty]
        public string DomFilePath { get; set; }

        /// <summary>
        /// The file that holds the image (PNG), relative to the results folder once the result's resources are saved.
        /// </summary>
        [JsonProperty]
        public string ImageFilePath { get; set; }

        /// <summary>
        /// The element's rectangle on screen, or an empty rectangle when its host cannot tell it (the element or its
        /// window is gone).
        /// </summary>
        public static Rectangle SafeGetRectangle(ITargetElement element)
        {
            try
            {
                return element.GetRectangle();
            }
            catch (Exception)
            {
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// Writes the DOM and the image to temporary files and lets go of them in memory.
        /// </summary>
        public void CacheDataToDisk()
        {
            SaveTo(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Writes the DOM and the image that are still in memory, or moves the files they were cached to, into the
        /// folder, named after the given name; the paths become those files.
        /// </summary>
        internal void SaveTo(string folder, string name)
        {
            Directory.CreateDirectory(folder);
            if (Dom != null)
            {
                DomFilePath = Path.Combine(folder, name + ".html");
                File.WriteAllText(DomFilePath, Dom);
                Dom = null;
            }
            else if (!string.IsNullOrEmpty(DomFilePath) && File.Exists(DomFilePath))
            {
                DomFilePath = MoveTo(DomFilePath, folder, name + ".html");
            }

            if (image != null)
            {
                ImageFilePath = Path.Combine(folder, name + ".png");
                image.Save(ImageFilePath, ImageFormat.Png);
                image.Dispose();
                image = null;
            }
            else if (!string.IsNullOrEmpty(ImageFilePath) && File.Exists(ImageFilePath))
            {
                ImageFilePath = MoveTo(ImageFilePath, folder, name + ".png");
            }
        }

        /// <summary>
        /// Deletes the DOM and image files the state was written to; the paths then name none.
        /// </summary>
        public void RemoveDiskResources()
        {
            if (!string.IsNullOrEmpty(DomFilePath) && File.Exists(DomFilePath))
            {
                File.Delete(DomFilePath);
            }

            if (!string.IsNullOrEmpty(ImageFilePath) && File.Exists(ImageFilePath))
            {
                File.Delete(ImageFilePath);
            }

            DomFilePath = null;
            ImageFilePath = null;
        }

        /// <summary>
        /// Lets go of the image and the DOM held in memory.
        /// </summary>
        public void Dispose()
        {
            if (image != null)
            {
                image.Dispose();
                image = null;
            }

            Dom = null;
        }

        private static string MoveTo(string file, string folder, string name)
        {
            string target = Path.Combine(folder, name);
            if (!string.Equals(Path.GetFullPath(file), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
            {
                File.Move(file, target);
            }

            return target;
        }
    }
}
