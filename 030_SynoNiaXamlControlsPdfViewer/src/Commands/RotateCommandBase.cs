/*
 * Shared base for the rotation commands. Subclass constructors fill a map from each current angle
 * to its next angle, Execute looks up the viewer's angle in that map, and the result is passed on
 * to the viewer. A command can run only while a document is loaded.
 */
using System.Collections.Generic;
using Telerik.Windows.Documents.Fixed.Model;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public abstract class RotateCommandBase : FixedDocumentViewerCommandBase
    {
        private readonly Dictionary<RotationAngle, RotationAngle> rotationMapper;

        public RotateCommandBase(FixedDocumentViewerBase viewer)
            : base(viewer)
        {
            this.rotationMapper = new Dictionary<RotationAngle, RotationAngle>();
        }
        
        public override bool CanExecuteOverride(object parameter)
        {
            return this.Viewer.Document != null;
        }

        protected void RegisterRotation(RotationAngle initialAngle, RotationAngle rotatedAngle)
        {
            // Dictionary.Add throws if the same starting angle is registered twice, so each angle
            // can have only one successor.
            this.rotationMapper.Add(initialAngle, rotatedAngle);
        }

        protected RotationAngle GetRotatedAngle(RotationAngle angle)
        {
            RotationAngle rotationAngle;
            // An angle that is missing from the map yields Degrees0 instead of an error.
            if (this.rotationMapper.TryGetValue(angle, out rotationAngle))
            {
                return rotationAngle;
            }

            return RotationAngle.Degrees0;
        }

        protected void SetRotationAngle(RotationAngle angle)
        {
            this.Viewer.SetRotationAngle(angle);
        }
    }
}
