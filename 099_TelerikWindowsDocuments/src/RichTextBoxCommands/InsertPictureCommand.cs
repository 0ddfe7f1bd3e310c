using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using System.IO;
using Telerik.Windows.Media.Imaging;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Represents a block inserter command that can insert images in the current <see cref="RadRichTextBox"/>.
    /// </summary>
    public class InsertPictureCommand : RichTextBoxCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the InsertPictureCommand class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public InsertPictureCommand(Controls.RadRichTextBox editor)
            : base(editor)
        {
        }

        protected override bool IsDeletingCommand
        {
            get
            {
                return true;
            }
        }

        protected override void ExecuteOverride(object parameter)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            //Allow the parameter to override the Filter
            var parameterFilter = parameter as string;
            // Only a string with "|" is treated as a dialog filter. Any other parameter falls back
            // to the generated filter.
            if (parameterFilter != null && parameterFilter.Contains("|"))
            {
                openFileDialog.Filter = parameterFilter;
            }
            else
            {
                openFileDialog.Filter = GetFilter();
            }

            if (openFileDialog.ShowDialog() == true)
            {
                // Checked again after the dialog, because "All Files" or a custom filter can
                // return a file of any type.
                string fileExtension = Path.GetExtension(openFileDialog.FileName);

                if (IsSupportedImageFormat(fileExtension))
                {
                    using (Stream fileStream = openFileDialog.OpenFile())
                    {
                        this.AssociatedRichTextBox.InsertImage(fileStream, fileExtension);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the filter, which specifies the file-types, supported by the Runtime.
        /// </summary>        
        internal static string GetFilter()
        {
            List<string> filterExtensions = new List<string>(supportedExtensions);
            filterExtensions.AddRange(ImageCodecManager.SupportedDecoderExtensions);

            // Extensions with or without a leading dot both become "*.ext". Distinct removes
            // repeats between the built-in and decoder lists. For example, ".PNG" and "png" both
            // become "*.png".
            string[] patterns = filterExtensions.Select(ext => ext.StartsWith(".") ? "*" + ext.ToLower() : "*." + ext.ToLower()).Distinct().ToArray();

            StringBuilder filterBuilder = new StringBuilder();
            // "Image Files (*.bmp, *.jpg, ...)|*.bmp;*.jpg;...|All Files|*.*";
            filterBuilder.Append("Image Files (");
            filterBuilder.Append(string.Join(", ", patterns));
            filterBuilder.Append(")|");
            filterBuilder.Append(string.Join(";", patterns));
            filterBuilder.Append("|All Files|*.*");

            return filterBuilder.ToString();
        }

        /// <summary>
        /// Determines whether the specified format is supported as image format.
        /// </summary>
        /// <param name="extension">The format's extension.</param>
        /// <returns>
        /// <c>true</c> if the format is supported; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsSupportedImageFormat(string extension)
        {
            if (extension != null)
            {
                // Lowercased because the built-in list is lowercase. A null extension goes on to
                // the decoder lookup unchanged.
                extension = extension.ToLower();
            }
            return supportedExtensions.Contains(extension) || IsSupportedByCustomDecoder(extension);
        }

        private static bool IsSupportedByCustomDecoder(string extension)
        {
            var decoder = ImageCodecManager.GetDecoderByExtension(extension);
            return decoder != null;
        }
        /// <summary>
        /// Lowercase, dot-prefixed entries, because IsSupportedImageFormat compares them against
        /// Path.GetExtension output.
        /// </summary>
        private static readonly List<string> supportedExtensions = new List<string>()
        {
            ".bmp", ".jpg", ".jpeg", ".png", ".tif", ".tiff", ".gif", ".ico", ".wdp", ".hdp",
        };
    }
}
