/*
 * A grid column that shows a status icon for build rows or test-summary rows. CreateCellElement
 * turns the row item into a lowercase status string and picks pass, fail, not-run or stop image
 * bytes for it. It converts those bytes into a BitmapImage and sizes the cell's Image from the
 * column's settings or from the bitmap itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using ArtOfTest.Common.SourceControl.Build.Client;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Properties;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;
using System.Windows;
using System.Globalization;

namespace ArtOfTest.WebAii.Design.UI.SourceControl.Build.ClientUI
{
    public class GridViewStatusImageColumn : GridViewBoundColumnBase
    {
        #region Public properties
        /// <summary>
        /// LengthConverter lets XAML give the size as a length string, such as a number with a px,
        /// in, cm or pt unit.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
        public double ImageHeight { get; set; }

        [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
        public double ImageWidth { get; set; }

        public Thickness ImageMargin { get; set; }
        #endregion

        #region Public methods
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            if(cell == null)
                return base.CreateCellElement(cell, dataItem);

            // The cell's existing Image is reused when present.
            System.Windows.Controls.Image image = cell.Content as System.Windows.Controls.Image;
            if(image == null)
            {
                image = new System.Windows.Controls.Image();
            }

            BinaryImageConverter converter = new BinaryImageConverter();
            BitmapImage bitMap = null;
            string status = string.Empty;
            // Build rows supply Status, and test rows supply RunPassed as text, which after
            // lowercasing is checked against "true" and "false". Any other item leaves status
            // empty, so no case matches.
            IBuildDet build = dataItem as IBuildDet;

            if (build != null)
                status = build.Status;
            else if (dataItem is ITestSum)
                status = (dataItem as ITestSum).RunPassed.ToString();

            // Matching ignores case. The two boolean cases get fixed tooltips, while named build
            // states show the status text as given: "PartiallySucceeded", for example, matches its
            // case and appears unchanged as the tooltip beside the not-run icon.
            switch (status.ToLower())
            {
                case "true":
                    bitMap = converter.Convert(RunResultNode.TestPassImageBytes, typeof(BitmapImage), null, CultureInfo.InvariantCulture) as BitmapImage;
                    image.ToolTip = "Succeeded";
                    break;
                case "false":
                    bitMap = converter.Convert(RunResultNode.TestFailImageBytes, typeof(BitmapImage), null, CultureInfo.InvariantCulture) as BitmapImage;
                    image.ToolTip = "Failed";
                    break;
                case "succeeded":
                    bitMap = converter.Convert(RunResultNode.TestPassImageBytes, typeof(BitmapImage), null, CultureInfo.InvariantCulture) as BitmapImage;
                    image.ToolTip = status;
                    break;
                case "failed":
                    bitMap = converter.Convert(RunResultNode.TestFailImageBytes, typeof(BitmapImage), null, CultureInfo.InvariantCulture) as BitmapImage;
                    image.ToolTip = status;
                    break;
                case "partiallysucceeded":
                    bitMap = converter.Convert(RunResultNode.TestNotRunImageBytes, typeof(BitmapImage), null, CultureInfo.InvariantCulture) as BitmapImage;
                    image.ToolTip = status;
                    break;
                case "stopped":
                    // The stop icon comes from a System.Drawing resource, so it is first encoded
                    // to PNG bytes for the same converter.
                    byte[] r = ImageToByte(Properties.Resources.stop);
                    bitMap = converter.Convert(r, typeof(BitmapImage), null, CultureInfo.InvariantCulture) as BitmapImage;
                    image.ToolTip = status;
                    break;
            }
            // An unmatched status leaves bitMap null, and the image is returned without its
            // source, size or margin being set.
            if (bitMap != null)
            {
                image.Source = bitMap;
                // A zero size means the bitmap's own size is used; for example, ImageHeight 16
                // gives 16, while ImageHeight 0 takes bitMap.Height.
                if (ImageHeight == double.NaN || ImageHeight == 0)
                {
                    image.Height = bitMap.Height;
                }
                else
                {
                    image.Height = this.ImageHeight;
                }
                if (ImageWidth == double.NaN || ImageWidth == 0)
                {
                    image.Width = bitMap.Width;
                }
                else
                {
                    image.Width = this.ImageWidth;
                }

                image.Margin = ImageMargin;
            }
            return image;
        }
        #endregion

        #region Private static methods
        /// <summary>
        /// Converts Image to byte[]
        /// </summary>
        /// <param name="img">image file</param>
        /// <returns>image as byte[]</returns>
        private static byte[] ImageToByte(System.Drawing.Image img)
        {
            byte[] byteArray = new byte[0];
            using(MemoryStream stream = new MemoryStream())
            {
                img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                // MemoryStream.ToArray still returns the written bytes after Close, so this order
                // still yields the full PNG.
                stream.Close();
 
                byteArray = stream.ToArray();
            }
            return byteArray;
        }
        #endregion
    }
}
