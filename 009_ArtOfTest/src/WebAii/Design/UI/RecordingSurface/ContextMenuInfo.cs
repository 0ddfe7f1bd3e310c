/*
 * Records the point where a context menu was opened and, optionally, the element targeted there; a
 * plain Point converts implicitly into an instance with no target, and an instance converts
 * explicitly back to its point.
 */
using System.Drawing;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// Stores information about the element that was target.
    /// </summary>
    class ContextMenuInfo
    {
		#region Fields

		Point _point;
		ITargetElement _target;

		#endregion


		#region Constructor

		public ContextMenuInfo(Point clickPoint)
        {
		    _point = clickPoint;
        }

		public ContextMenuInfo(Point clickPoint, ITargetElement target) : this(clickPoint)
		{
			_target = target;
		}

		#endregion

		#region Properties

		public Point Point
		{
			get { return _point; }
		}

		public ITargetElement Target
		{
			get { return _target; }
		}

		#endregion 

		#region Operator Overloads 

		public static explicit operator Point(ContextMenuInfo info)
		{
			return info.Point;
		}

		/// <summary>
		/// The result's Target is null, since only the point constructor runs.
		/// </summary>
		public static implicit operator ContextMenuInfo(Point p)
		{
			return new ContextMenuInfo(p);
		}

		#endregion
	}
}
