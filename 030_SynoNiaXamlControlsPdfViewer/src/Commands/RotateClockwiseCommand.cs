/*
 * Turns the view a quarter turn clockwise. The constructor registers a four-step cycle of angles
 * with the base class, and Execute applies the successor of the viewer's current angle.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class RotateClockwiseCommand : RotateCommandBase
    {
        public RotateClockwiseCommand(FixedDocumentViewerBase viewer)
            : base(viewer)
        {
            this.RegisterRotation(RotationAngle.Degrees0, RotationAngle.Degrees90);
            this.RegisterRotation(RotationAngle.Degrees90, RotationAngle.Degrees180);
            this.RegisterRotation(RotationAngle.Degrees180, RotationAngle.Degrees270);
            this.RegisterRotation(RotationAngle.Degrees270, RotationAngle.Degrees0);
        }

        public override void Execute(object parameter)
        {
            // For example, Degrees270 maps back to Degrees0, which closes the cycle.
            var rotatedAngle = this.GetRotatedAngle(this.Viewer.RotationAngle);
            this.SetRotationAngle(rotatedAngle);
        }
    }
}
