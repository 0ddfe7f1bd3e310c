/*
 * Builds a matrix that maps 3D world points to 2D positions on a render surface for a WPF camera,
 * and wraps it in a MatrixPointProjector3D. The chain is world-to-camera, then the camera's
 * projection, then a mapping from normalized coordinates to the viewport rectangle.
 * World-to-camera is the view matrix preceded by the inverse of any camera transform. Perspective,
 * orthographic and matrix cameras are handled, and other camera types throw ArgumentException. A
 * null camera or a non-invertible camera transform makes the chain fall back to the identity
 * matrix.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using Telerik.Charting;
using System.Globalization;

namespace Telerik.Windows.Controls.ChartView
{
    internal static class ProjectionMatrixProvider
    {
        internal static MatrixPointProjector3D GetMatrixPointProjector(Camera camera, Size renderSurfaceSize)
        {
            // The viewport starts at (0,0) and has the surface's size.
            Rect viewport = new Rect(renderSurfaceSize);
            Matrix3D matrix = GetMatrix(camera, viewport);
            MatrixPointProjector3D pointProjector = new MatrixPointProjector3D(matrix);
            return pointProjector;
        }

        private static Matrix3D GetMatrix(Camera camera, Rect viewport)
        {
            Matrix3D? fullMatrix3D = CalculateWorldToViewportTransform(camera, viewport);
            // When no transform could be built, the identity is used, so points pass through
            // unprojected.
            Matrix3D matrix = fullMatrix3D.HasValue ? fullMatrix3D.Value : Matrix3D.Identity;
            return matrix;
        }

        private static Matrix3D? CalculateWorldToViewportTransform(Camera camera, Rect viewPort)
        {
            //
            // WorldToViewportTransform = WorldToCameraTransform * ProjectionMatrix * HomogeneousToViewportTransform
            //

            // This method assumes all of the methods it calls succeed and will return a value.
            // It's when they don't that it should return a null.
            Matrix3D? worldToCameraTransform = CalculateWorldToCameraTransform(camera);
            if (!worldToCameraTransform.HasValue)
            {
                return null;
            }

            // The aspect ratio is width over height; for example, 800 by 600 gives about 1.333.
            double aspectRatio = (viewPort.Size.Width) / (viewPort.Size.Height);

            Matrix3D transform = worldToCameraTransform.Value;
            // Append multiplies on the right. With WPF's row-vector convention, a point is
            // transformed by the view matrix, then the projection, then the viewport mapping.
            transform.Append(CalculateProjectionMatrix(camera, aspectRatio));
            transform.Append(CalculateHomogeneousToViewportTransform(viewPort));

            return transform;
        }

        private static Matrix3D? CalculateWorldToCameraTransform(Camera camera)
        {
            if (camera == null)
            {
                return null;
            }

            // 
            //  WorldToCameraTransform = inverse(transformMatrix) * cameraView;
            //

            Matrix3D matrix = CalculateViewMatrix(camera);

            Transform3D cameraTransform = camera.Transform;

            if (cameraTransform != null)
            {
                Matrix3D transformMatrix = cameraTransform.Value;
                // A camera transform with no inverse makes this method return null, and the caller
                // turns that into the identity.
                if (!transformMatrix.HasInverse)
                {
                    return null;
                }

                Matrix3D tempMatrix = transformMatrix;
                // Matrix3D is a struct, so Invert changes only this copy.
                tempMatrix.Invert();

                // Prepend places the inverse before the view matrix. World points are first undone
                // from the camera transform and then taken into camera space.
                matrix.Prepend(tempMatrix);
            }

            return matrix;
        }

        private static Matrix3D CalculateViewMatrix(Camera camera)
        {
            if (camera == null)
            {
                throw new ArgumentNullException("camera");
            }

            ProjectionCamera projectionCamera = camera as ProjectionCamera;
            if (projectionCamera != null)
            {
                return CalculateViewMatrixForProjectionCamera(projectionCamera);
            }

            MatrixCamera matrixCamera = camera as MatrixCamera;
            if (matrixCamera != null)
            {
                // A MatrixCamera supplies its view matrix directly.
                return matrixCamera.ViewMatrix;
            }

            throw new ArgumentException(
                string.Format(CultureInfo.InvariantCulture, "Unsupported camera type '{0}'.", camera.GetType().FullName),
                "camera");
        }

        private static Matrix3D CalculateViewMatrixForProjectionCamera(ProjectionCamera camera)
        {
            if (camera == null)
            {
                throw new ArgumentNullException("camera");
            }

            // w points opposite the look direction, u is up crossed with w, and v is w crossed
            // with u. Because w and u are unit and perpendicular, v is already unit length.
            Vector3D wDirection = -camera.LookDirection;
            wDirection.Normalize();

            Vector3D uDirection = Vector3D.CrossProduct(camera.UpDirection, wDirection);
            uDirection.Normalize();

            Vector3D vDirection = Vector3D.CrossProduct(wDirection, uDirection);

            Vector3D position = (Vector3D)(camera.Position);
            // The camera position is projected onto each axis and negated, which moves the camera
            // to the origin. Example: a camera at (0,0,10) looking along −Z with up +Y gives w
            // (0,0,1), u (1,0,0), v (0,1,0) and translation (0,0,−10).
            Vector3D translation = new Vector3D(
                -Vector3D.DotProduct(uDirection, position),
                -Vector3D.DotProduct(vDirection, position),
                -Vector3D.DotProduct(wDirection, position));

            // The basis vectors fill the columns and the translation fills the last row, matching
            // row-vector multiplication.
            Matrix3D m = new Matrix3D(
                uDirection.X, vDirection.X, wDirection.X, 0.0,
                uDirection.Y, vDirection.Y, wDirection.Y, 0.0,
                uDirection.Z, vDirection.Z, wDirection.Z, 0.0,
                translation.X, translation.Y, translation.Z, 1.0);

            return m;
        }

        private static Matrix3D CalculateProjectionMatrix(Camera camera, double aspectRatio)
        {
            if (camera == null)
            {
                throw new System.ArgumentNullException("camera");
            }

            PerspectiveCamera pjCamera = camera as PerspectiveCamera;
            if (pjCamera != null)
            {
                return CalculateProjectionMatrixForPerspectiveCamera(pjCamera, aspectRatio);
            }

            OrthographicCamera opCamera = camera as OrthographicCamera;
            if (opCamera != null)
            {
                return CalculateProjectionMatrixForOrthographicCamera(opCamera, aspectRatio);
            }

            MatrixCamera mxCamera = camera as MatrixCamera;
            if (mxCamera != null)
            {
                // A MatrixCamera's projection is used as is, and the aspect ratio is ignored.
                return mxCamera.ProjectionMatrix;
            }

            throw new ArgumentException(
                string.Format(CultureInfo.InvariantCulture, "Unsupported camera type '{0}'.", camera.GetType().FullName),
                "camera");

        }

        private static Matrix3D CalculateProjectionMatrixForPerspectiveCamera(PerspectiveCamera camera, double aspectRatio)
        {
            if (camera == null)
            {
                throw new System.ArgumentNullException("camera");
            }

            // M11 is cot(fov/2) and M22 is that value times the aspect ratio, so the field of view
            // spans the width. Example: 90 degrees at 800 by 600 gives 1 and about 1.333.
            double tmpFov = RadMath3D.FromDegreesToRadians(camera.FieldOfView);

            double near = camera.NearPlaneDistance;
            double far = camera.FarPlaneDistance;

            double scaleY = 1.0 / System.Math.Tan(tmpFov / 2);        // ctg (f/2)
            double scaleX = aspectRatio * scaleY;                     // aspect * ctg (f/2)

            double normalizedFarPlaneZ;
            // An infinite far plane uses −1, the limit of far/(near−far) as far grows.
            if (double.IsPositiveInfinity(far))
            {
                normalizedFarPlaneZ = -1.0;
            }
            else
            {
                // Example: near 1 and far 100 give about −1.0101. After division by w, the near
                // plane maps to depth 0 and the far plane to depth 1.
                normalizedFarPlaneZ = far / (near - far);
            }

            double scaledFarPlaneZ = near * normalizedFarPlaneZ;

            // M34 of −1 copies −z into w, which provides the perspective divide.
            Matrix3D m = new Matrix3D(
                scaleY, 0, 0.0, 0,
                0, scaleX, 0.0, 0,
                0, 0, normalizedFarPlaneZ, -1.0,
                0, 0, scaledFarPlaneZ, 0.0);

            return m;
        }

        private static Matrix3D CalculateHomogeneousToViewportTransform(Rect viewportRect)
        {
            // The negative half-height flips y, because normalized y grows upward while viewport y
            // grows downward. finalCenter is the viewport centre. Example: 800 by 600 at the
            // origin maps (−1,1) to (0,0) and (1,−1) to (800,600).
            Point center = new Point(viewportRect.Width / 2.0, -viewportRect.Height / 2.0);
            Point finalCenter = new Point(viewportRect.X + center.X, viewportRect.Y - center.Y);

            Matrix3D m = new Matrix3D(
                center.X, 0.0, 0.0, 0.0,
                0.0, center.Y, 0.0, 0.0,
                0.0, 0.0, 1.0, 0.0,
                finalCenter.X, finalCenter.Y, 0.0, 1.0);

            return m;
        }

        private static Matrix3D CalculateProjectionMatrixForOrthographicCamera(OrthographicCamera camera, double aspectRatio)
        {
            if (camera == null) 
            {
                throw new System.ArgumentNullException("camera");
            }

            // The x scale is 2/Width and the y scale is 2·aspect/Width. Example: Width 10 and
            // aspect 2 give 0.2 and 0.4.
            Size viewport = new Size(2.0 / camera.Width, 2.0 * aspectRatio / camera.Width);

            double near = camera.NearPlaneDistance;
            double far = camera.FarPlaneDistance;

            // Depth becomes z/(near−far) + near/(near−far) with w left at 1. Example: with near 1
            // and far 11, z = −1 gives 0 and z = −11 gives 1.
            double inverseRange = 1.0 / (near - far);

            double normalizedFarPlaneZ = near * inverseRange;

            Matrix3D m = new Matrix3D(
                viewport.Width, 0, 0, 0,
                0, viewport.Height, 0, 0,
                0, 0, inverseRange, 0,
                0, 0, normalizedFarPlaneZ, 1);

            return m;
        }
    }
}
