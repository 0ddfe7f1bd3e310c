/*
 * A menu command captures the selected element as a bitmap and lets the user pick a region and
 * tolerance in an ImageSelectionUI dialog. On OK it builds a histogram, from the cropped region if
 * one was chosen and from the whole capture otherwise. It then passes the histogram with the
 * element, area and tolerance to the translation manager as a single descriptor. Initialize must
 * run first, because Execute reaches the element, host id and manager through the stored menu
 * host.
 */
using System;
using ArtOfTest.Common.Surface;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using System.Windows.Forms;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    internal class ImageVerificationApp : ICommandApp
    {
        /// <summary>
        /// Set by Initialize; Menu returns it, and Execute uses it for the element, the host id and
        /// the translation manager.
        /// </summary>
        private IMenu _menuHost;

        public void Initialize(IMenu menuHost)
        {
            _menuHost = menuHost;
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get
            {
                return new System.Windows.Media.Imaging.BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/VisualVerification/images/button_visualverification.png", UriKind.Relative));
            }
        }

        /// <summary>
        /// Gets the rollover image of the application.
        /// </summary>
        /// <value>The application icon rollover.</value>
        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get
            {
                return new System.Windows.Media.Imaging.BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/VisualVerification/images/button_visualverification_on.png", UriKind.Relative));
            }
        }

        public string DisplayName
        {
            get { return "Image Verification"; }
        }

        public IMenu Menu
        {
            get { return _menuHost; }
        }

        public TechnologyType Technology
        {
            get
            {
                return TechnologyType.Unknown;
            }
        }

        /// <summary>
        /// Determines whether this app is only shown for a specific technology.
        /// </summary>
        public bool TechnologySpecific
        {
            get { return false; }
        }

        /// <summary>
        /// Indicates wether this application supports Freezemode.
        /// </summary>
        public bool SupportsFreezeMode
        {
            get
            {
                return false;
            }
        }

        public bool Execute()
        {
            ImageSelectionUI main = new ImageSelectionUI();

            try
            {
                // The capture is disposed at the end of this block, so cropping and histogram
                // building happen inside it, after the dialog has returned.
                using (var image = Menu.CurrentElement.Element.Capture())
                {
                    main.Initialize(ImagingUtils.ToBitmapSource(image, false));

                    // The dialog is 650 by 500 and gets the manager's host id; any result other
                    // than OK records nothing.
                    if (ModalWindow.Show(main, 650, 500, Menu.Manager.HostId) == System.Windows.Forms.DialogResult.OK)
                    {
                        Histogram hist = null;
                        // SelectionArea is Empty in verify-all mode, which sends the whole capture
                        // to the histogram.
                        if (main.SelectionArea != System.Drawing.Rectangle.Empty)
                        {
                            using (var croppedBitmap = ArtOfTest.Common.Utils.CropBitmap(image, main.SelectionArea))
                            {
                                hist = Histogram.FromBitmap(croppedBitmap);
                            }
                        }
                        else
                        {
                            hist = Histogram.FromBitmap(image);
                        }

                        // The descriptor takes the same SelectionArea, so an empty rectangle is
                        // recorded together with a whole-image histogram.
                        var d = new IntrinsicTranslators.Descriptors.ImageVerificationDescriptor(_menuHost.CurrentElement.Element, main.SelectionArea, main.Tolerance, hist);
                        Menu.Manager.TranslationManager.InvokeRecordDescriptors(new Common.Design.Extensibility.Descriptors.AutomationDescriptor[] { d });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from capture through recording, is reported to the error trace
                // and not rethrown; Execute returns true in both cases.
                TraceInfo.Error.ReportException(ex, "ImageVerificationApp::Execute");
            }
            return true;
        }
    }
}
