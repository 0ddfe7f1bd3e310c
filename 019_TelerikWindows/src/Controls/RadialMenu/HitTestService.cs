/*
 * Finds which radial segments lie under a point on the owning radial menu. Areas are held in a
 * weak-reference list, registered and unregistered by callers. HitTest converts the point to polar
 * coordinates around the menu's centre, asks each visible area in turn, and lazily yields every
 * segment found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;


namespace Telerik.Windows.Controls.RadialMenu
{
    internal class HitTestService
    {
        private readonly WeakReferenceList<IHitTestArea> registeredAreas;
        private RadRadialMenu owner;

        public HitTestService(RadRadialMenu owner)
        {
            this.registeredAreas = new WeakReferenceList<IHitTestArea>();
            this.owner = owner;
        }

        internal WeakReferenceList<IHitTestArea> RegisteredAreas
        {
            get
            {
                return this.registeredAreas;
            }
        }

        public void RegisterArea(IHitTestArea area)
        {
            this.registeredAreas.Add(area);
        }

        public void UnregisterArea(IHitTestArea area)
        {
            this.registeredAreas.Remove(area);
        }

        /// <summary>
        /// Runs only while enumerated and can yield several segments, one per area that reports a
        /// hit.
        /// </summary>
        public IEnumerable<RadialSegment> HitTest(Point point)
        {
            foreach (IHitTestArea area in this.registeredAreas)
            {
                if (!area.HitTestVisible)
                {
                    continue;
                }
                // The pole is the owner's centre, so a 200×200 menu measures from (100,100).
                Tuple<double,double> polarPoint = MathUtilities.ToPolarCoordinates(new Point(point.X , point.Y), new Point(this.owner.ActualWidth / 2, this.owner.ActualHeight / 2), true);
                RadialSegment radialSegment = area.HitTest(new RadPolarPoint(polarPoint.Item1, polarPoint.Item2));

                if (radialSegment != null)
                {
                    yield return radialSegment;
                }
            }
        }
    }
}
