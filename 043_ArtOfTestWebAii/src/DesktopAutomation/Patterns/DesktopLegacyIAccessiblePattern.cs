/*
 * Exposes an element's legacy accessibility pattern. Each property reads the current native value
 * on every access, and the actions forward straight to the native pattern. The selection is
 * wrapped into DesktopElement objects through the base class's array helper.
 */
using System.Linq;
using Interop.UIAutomationClient;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public class DesktopLegacyIAccessiblePattern : DesktopPattern
    {
        private IUIAutomationLegacyIAccessiblePattern pattern;

        public DesktopLegacyIAccessiblePattern(DesktopElement element) : base(element)
        {
            this.pattern = GetNativePattern<IUIAutomationLegacyIAccessiblePattern>((int)UIA_PatternIds.UIA_LegacyIAccessiblePatternId);
        }

        public int ChildId => pattern.CurrentChildId;

        public string DefaultAction => pattern.CurrentDefaultAction;

        public string Description => pattern.CurrentDescription;
        
        public string Help => pattern.CurrentHelp;
        
        public string KeyboardShortcut => pattern.CurrentKeyboardShortcut;
        
        public string Name => pattern.CurrentName;

        /// <summary>
        /// Role and State come back as raw unsigned numbers, not names.
        /// </summary>
        public uint Role => pattern.CurrentRole;

        public uint State => pattern.CurrentState;
        
        public string Value => pattern.CurrentValue;
        
        /// <summary>
        /// The flags are passed through unchanged to the native Select call.
        /// </summary>
        public void Select(int flagsSelect)
        {
            this.pattern.Select(flagsSelect);
        }

        public void DoDefaultAction()
        {
            this.pattern.DoDefaultAction();
        }

        public void SetValue(string szValue)
        {
            this.pattern.SetValue(szValue);
        }

        /// <summary>
        /// Null entries are skipped, and a missing selection array yields an empty array, never
        /// null.
        /// </summary>
        public DesktopElement[] GetSelection()
        {
            var nativeSelection = pattern.GetCurrentSelection();
            return EnumNativeArray(nativeSelection).ToArray();
        }

        public IAccessible GetIAccessible()
        {
            return this.pattern.GetIAccessible();
        }
    }
}
