/*
 * Exposes an element's UI Automation transform pattern. The native pattern is fetched once in the
 * constructor and reused for every call. The capability flags read its current values, and Move
 * and Resize pass their arguments straight through. CanRotate is reported, but no rotate call is
 * exposed.
 */
using Interop.UIAutomationClient;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
        public class DesktopTransformPattern : DesktopPattern
        {
                private IUIAutomationTransformPattern pattern;

                public DesktopTransformPattern(DesktopElement element) : base(element)
                {
                        pattern = GetNativePattern<IUIAutomationTransformPattern>((int)UIA_PatternIds.UIA_TransformPatternId);
                }

                public bool CanMove
                {
                        get
                        {
                                // The native interface reports these flags as integers; any
                                // nonzero value reads as true.
                                return pattern.CurrentCanMove != 0;
                        }
                }

                public bool CanResize
                {
                        get
                        {
                                return pattern.CurrentCanResize != 0;
                        }
                }

                public bool CanRotate
                {
                        get
                        {
                                return pattern.CurrentCanRotate != 0;
                        }
                }

                public void Move(double x, double y)
                {
                        pattern.Move(x, y);
                }

                public void Resize(double width, double height)
                {
                        pattern.Resize(width, height);
                }
        }
}
