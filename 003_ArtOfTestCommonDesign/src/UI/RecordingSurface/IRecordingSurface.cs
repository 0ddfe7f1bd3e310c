/*
 * Internal surface that maps a screen point to a target element and exposes the automation host
 * being recorded.
 */
using System.Drawing;

namespace ArtOfTest.Common.Design.UI.RecordingSurface
{
    internal interface IRecordingSurface
    {
        ITargetElement GetElementFromPoint(Point p);
        ITargetElement InitializeProxy(ITargetElement proxy);
        IAutomationHost RecordingTarget { get; }
    }
}
