// Stands in for the COM interop assembly of UIAutomationClient (UIAutomationCore.dll's type
// library), which no package registry serves: the interfaces, classes, enums and id constants that
// the desktop automation calls, declared here in the same namespace and shape a type-library import
// gives. Each interface keeps the vtable order of UIAutomationClient.h up to the last member used;
// members that nothing calls hold their slot with a bare signature.
using System;
using System.Runtime.InteropServices;

namespace Interop.UIAutomationClient
{
    [StructLayout(LayoutKind.Sequential)]
    public struct tagPOINT
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    public enum WindowVisualState
    {
        WindowVisualState_Normal = 0,
        WindowVisualState_Maximized = 1,
        WindowVisualState_Minimized = 2
    }

    public enum WindowInteractionState
    {
        WindowInteractionState_Running = 0,
        WindowInteractionState_Closing = 1,
        WindowInteractionState_ReadyForUserInteraction = 2,
        WindowInteractionState_BlockedByModalWindow = 3,
        WindowInteractionState_NotResponding = 4
    }

    public enum ExpandCollapseState
    {
        ExpandCollapseState_Collapsed = 0,
        ExpandCollapseState_Expanded = 1,
        ExpandCollapseState_PartiallyExpanded = 2,
        ExpandCollapseState_LeafNode = 3
    }

    public enum ToggleState
    {
        ToggleState_Off = 0,
        ToggleState_On = 1,
        ToggleState_Indeterminate = 2
    }

    public enum RowOrColumnMajor
    {
        RowOrColumnMajor_RowMajor = 0,
        RowOrColumnMajor_ColumnMajor = 1,
        RowOrColumnMajor_Indeterminate = 2
    }

    public enum ScrollAmount
    {
        ScrollAmount_LargeDecrement = 0,
        ScrollAmount_SmallDecrement = 1,
        ScrollAmount_NoAmount = 2,
        ScrollAmount_LargeIncrement = 3,
        ScrollAmount_SmallIncrement = 4
    }

    public static class UIA_PropertyIds
    {
        public const int UIA_ControlTypePropertyId = 30003;
        public const int UIA_NamePropertyId = 30005;
        public const int UIA_ClassNamePropertyId = 30012;
        public const int UIA_IsExpandCollapsePatternAvailablePropertyId = 30028;
        public const int UIA_IsGridPatternAvailablePropertyId = 30030;
        public const int UIA_IsInvokePatternAvailablePropertyId = 30031;
        public const int UIA_IsRangeValuePatternAvailablePropertyId = 30033;
        public const int UIA_IsSelectionItemPatternAvailablePropertyId = 30036;
        public const int UIA_IsSelectionPatternAvailablePropertyId = 30037;
        public const int UIA_IsTablePatternAvailablePropertyId = 30038;
        public const int UIA_IsTogglePatternAvailablePropertyId = 30041;
        public const int UIA_IsTransformPatternAvailablePropertyId = 30042;
        public const int UIA_IsValuePatternAvailablePropertyId = 30043;
        public const int UIA_IsWindowPatternAvailablePropertyId = 30044;
        public const int UIA_IsLegacyIAccessiblePatternAvailablePropertyId = 30090;
    }

    public static class UIA_PatternIds
    {
        public const int UIA_InvokePatternId = 10000;
        public const int UIA_SelectionPatternId = 10001;
        public const int UIA_ValuePatternId = 10002;
        public const int UIA_RangeValuePatternId = 10003;
        public const int UIA_ScrollPatternId = 10004;
        public const int UIA_ExpandCollapsePatternId = 10005;
        public const int UIA_GridPatternId = 10006;
        public const int UIA_WindowPatternId = 10009;
        public const int UIA_SelectionItemPatternId = 10010;
        public const int UIA_TablePatternId = 10012;
        public const int UIA_TogglePatternId = 10015;
        public const int UIA_TransformPatternId = 10016;
        public const int UIA_LegacyIAccessiblePatternId = 10018;
    }

    public static class UIA_ControlTypeIds
    {
        public const int UIA_ButtonControlTypeId = 50000;
        public const int UIA_CalendarControlTypeId = 50001;
        public const int UIA_CheckBoxControlTypeId = 50002;
        public const int UIA_ComboBoxControlTypeId = 50003;
        public const int UIA_EditControlTypeId = 50004;
        public const int UIA_HyperlinkControlTypeId = 50005;
        public const int UIA_ImageControlTypeId = 50006;
        public const int UIA_ListItemControlTypeId = 50007;
        public const int UIA_ListControlTypeId = 50008;
        public const int UIA_MenuControlTypeId = 50009;
        public const int UIA_MenuBarControlTypeId = 50010;
        public const int UIA_MenuItemControlTypeId = 50011;
        public const int UIA_ProgressBarControlTypeId = 50012;
        public const int UIA_RadioButtonControlTypeId = 50013;
        public const int UIA_ScrollBarControlTypeId = 50014;
        public const int UIA_SliderControlTypeId = 50015;
        public const int UIA_SpinnerControlTypeId = 50016;
        public const int UIA_StatusBarControlTypeId = 50017;
        public const int UIA_TabControlTypeId = 50018;
        public const int UIA_TabItemControlTypeId = 50019;
        public const int UIA_TextControlTypeId = 50020;
        public const int UIA_ToolBarControlTypeId = 50021;
        public const int UIA_ToolTipControlTypeId = 50022;
        public const int UIA_TreeControlTypeId = 50023;
        public const int UIA_TreeItemControlTypeId = 50024;
        public const int UIA_CustomControlTypeId = 50025;
        public const int UIA_GroupControlTypeId = 50026;
        public const int UIA_ThumbControlTypeId = 50027;
        public const int UIA_DataGridControlTypeId = 50028;
        public const int UIA_DataItemControlTypeId = 50029;
        public const int UIA_DocumentControlTypeId = 50030;
        public const int UIA_SplitButtonControlTypeId = 50031;
        public const int UIA_WindowControlTypeId = 50032;
        public const int UIA_PaneControlTypeId = 50033;
        public const int UIA_HeaderControlTypeId = 50034;
        public const int UIA_HeaderItemControlTypeId = 50035;
        public const int UIA_TableControlTypeId = 50036;
        public const int UIA_TitleBarControlTypeId = 50037;
        public const int UIA_SeparatorControlTypeId = 50038;
        public const int UIA_SemanticZoomControlTypeId = 50039;
        public const int UIA_AppBarControlTypeId = 50040;
    }

    /// <summary>
    /// The MSAA object behind a legacy element (oleacc's IAccessible, a dispatch interface).
    /// </summary>
    [ComImport, Guid("618736E0-3C3D-11CF-810C-00AA00389B71"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccessible
    {
    }

    [ComImport, Guid("352FFBA8-0973-437C-A61F-F64CAFD81DF9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationCondition
    {
    }

    [ComImport, Guid("B32A92B5-BC25-4078-9C08-D7EE95C48E03"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationCacheRequest
    {
    }

    [ComImport, Guid("30CBE57D-D9D0-452A-AB13-7AC5AC4825EE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomation
    {
        int CompareElements([MarshalAs(UnmanagedType.Interface)] IUIAutomationElement el1, [MarshalAs(UnmanagedType.Interface)] IUIAutomationElement el2);
        int CompareRuntimeIds([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] runtimeId1, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] int[] runtimeId2);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetRootElement();
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement ElementFromHandle(IntPtr hwnd);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement ElementFromPoint(tagPOINT pt);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetFocusedElement();
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetRootElementBuildCache([MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement ElementFromHandleBuildCache(IntPtr hwnd, [MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement ElementFromPointBuildCache(tagPOINT pt, [MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetFocusedElementBuildCache([MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationTreeWalker CreateTreeWalker([MarshalAs(UnmanagedType.Interface)] IUIAutomationCondition pCondition);
        IUIAutomationTreeWalker ControlViewWalker { [return: MarshalAs(UnmanagedType.Interface)] get; }
        IUIAutomationTreeWalker ContentViewWalker { [return: MarshalAs(UnmanagedType.Interface)] get; }
        IUIAutomationTreeWalker RawViewWalker { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, Guid("D22108AA-8AC5-49A5-837B-37BBB3D7591E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationElement
    {
        void SetFocus();
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]
        int[] GetRuntimeId();
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement FindFirst(int scope, [MarshalAs(UnmanagedType.Interface)] IUIAutomationCondition condition);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray FindAll(int scope, [MarshalAs(UnmanagedType.Interface)] IUIAutomationCondition condition);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement FindFirstBuildCache(int scope, [MarshalAs(UnmanagedType.Interface)] IUIAutomationCondition condition, [MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray FindAllBuildCache(int scope, [MarshalAs(UnmanagedType.Interface)] IUIAutomationCondition condition, [MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement BuildUpdatedCache([MarshalAs(UnmanagedType.Interface)] IUIAutomationCacheRequest cacheRequest);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCurrentPropertyValue(int propertyId);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCurrentPropertyValueEx(int propertyId, int ignoreDefaultValue);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCachedPropertyValue(int propertyId);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCachedPropertyValueEx(int propertyId, int ignoreDefaultValue);
        IntPtr GetCurrentPatternAs(int patternId, ref Guid riid);
        IntPtr GetCachedPatternAs(int patternId, ref Guid riid);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCurrentPattern(int patternId);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCachedPattern(int patternId);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetCachedParent();
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray GetCachedChildren();
        int CurrentProcessId { get; }
        int CurrentControlType { get; }
        string CurrentLocalizedControlType { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CurrentName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CurrentAcceleratorKey { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CurrentAccessKey { [return: MarshalAs(UnmanagedType.BStr)] get; }
        int CurrentHasKeyboardFocus { get; }
        int CurrentIsKeyboardFocusable { get; }
        int CurrentIsEnabled { get; }
        string CurrentAutomationId { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CurrentClassName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CurrentHelpText { [return: MarshalAs(UnmanagedType.BStr)] get; }
        int CurrentCulture { get; }
        int CurrentIsControlElement { get; }
        int CurrentIsContentElement { get; }
        int CurrentIsPassword { get; }
        IntPtr CurrentNativeWindowHandle { get; }
        string CurrentItemType { [return: MarshalAs(UnmanagedType.BStr)] get; }
        int CurrentIsOffscreen { get; }
        int CurrentOrientation { get; }
        string CurrentFrameworkId { [return: MarshalAs(UnmanagedType.BStr)] get; }
        int CurrentIsRequiredForForm { get; }
        string CurrentItemStatus { [return: MarshalAs(UnmanagedType.BStr)] get; }
        tagRECT CurrentBoundingRectangle { get; }
    }

    [ComImport, Guid("14314595-B4BC-4055-95F2-58F2E42C9855"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationElementArray
    {
        int Length { get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetElement(int index);
    }

    [ComImport, Guid("4042C624-389C-4AFC-A630-9DF854A541FC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationTreeWalker
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetParentElement([MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetFirstChildElement([MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetLastChildElement([MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetNextSiblingElement([MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element);
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetPreviousSiblingElement([MarshalAs(UnmanagedType.Interface)] IUIAutomationElement element);
    }

    [ComImport, Guid("FB377FBE-8EA6-46D5-9C73-6499642D3059"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationInvokePattern
    {
        void Invoke();
    }

    [ComImport, Guid("5ED5202E-B2AC-47A6-B638-4B0BF140D78E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationSelectionPattern
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray GetCurrentSelection();
        int CurrentCanSelectMultiple { get; }
        int CurrentIsSelectionRequired { get; }
    }

    [ComImport, Guid("A8EFA66A-0FDA-421A-9194-38021F3578EA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationSelectionItemPattern
    {
        void Select();
        void AddToSelection();
        void RemoveFromSelection();
        int CurrentIsSelected { get; }
        IUIAutomationElement CurrentSelectionContainer { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport, Guid("A94CD8B1-0844-4CD6-9D2D-640537AB39E9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationValuePattern
    {
        void SetValue([MarshalAs(UnmanagedType.BStr)] string val);
        string CurrentValue { [return: MarshalAs(UnmanagedType.BStr)] get; }
        int CurrentIsReadOnly { get; }
    }

    [ComImport, Guid("59213F4F-7346-49E5-B120-80555987A148"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationRangeValuePattern
    {
        void SetValue(double val);
        double CurrentValue { get; }
        int CurrentIsReadOnly { get; }
        double CurrentMaximum { get; }
        double CurrentMinimum { get; }
        double CurrentLargeChange { get; }
        double CurrentSmallChange { get; }
    }

    [ComImport, Guid("88F4D42A-E881-459D-A77C-73BBBB7E02DC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationScrollPattern
    {
        void Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount);
        void SetScrollPercent(double horizontalPercent, double verticalPercent);
        double CurrentHorizontalScrollPercent { get; }
        double CurrentVerticalScrollPercent { get; }
        double CurrentHorizontalViewSize { get; }
        double CurrentVerticalViewSize { get; }
        int CurrentHorizontallyScrollable { get; }
        int CurrentVerticallyScrollable { get; }
    }

    [ComImport, Guid("619BE086-1F4E-4EE4-BAFA-210128738730"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationExpandCollapsePattern
    {
        void Expand();
        void Collapse();
        ExpandCollapseState CurrentExpandCollapseState { get; }
    }

    [ComImport, Guid("414C3CDC-856B-4F5B-8538-3131C6302550"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationGridPattern
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElement GetItem(int row, int column);
        int CurrentRowCount { get; }
        int CurrentColumnCount { get; }
    }

    [ComImport, Guid("0FAEF453-9208-43EF-BBB2-3B485177864F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationWindowPattern
    {
        void Close();
        int WaitForInputIdle(int milliseconds);
        void SetWindowVisualState(WindowVisualState state);
        int CurrentCanMaximize { get; }
        int CurrentCanMinimize { get; }
        int CurrentIsModal { get; }
        int CurrentIsTopmost { get; }
        WindowVisualState CurrentWindowVisualState { get; }
        WindowInteractionState CurrentWindowInteractionState { get; }
    }

    [ComImport, Guid("620E691C-EA96-4710-A850-754B24CE2417"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationTablePattern
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray GetCurrentRowHeaders();
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray GetCurrentColumnHeaders();
        RowOrColumnMajor CurrentRowOrColumnMajor { get; }
    }

    [ComImport, Guid("94CF8058-9B8D-4AB9-8BFD-4CD0A33C8C70"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationTogglePattern
    {
        void Toggle();
        ToggleState CurrentToggleState { get; }
    }

    [ComImport, Guid("A9B55844-A55D-4EF0-926D-569C16FF89BB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationTransformPattern
    {
        void Move(double x, double y);
        void Resize(double width, double height);
        void Rotate(double degrees);
        int CurrentCanMove { get; }
        int CurrentCanResize { get; }
        int CurrentCanRotate { get; }
    }

    [ComImport, Guid("828055AD-355B-4435-86D5-3B51C14A9B1B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIAutomationLegacyIAccessiblePattern
    {
        void Select(int flagsSelect);
        void DoDefaultAction();
        void SetValue([MarshalAs(UnmanagedType.LPWStr)] string szValue);
        int CurrentChildId { get; }
        string CurrentName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CurrentValue { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CurrentDescription { [return: MarshalAs(UnmanagedType.BStr)] get; }
        uint CurrentRole { get; }
        uint CurrentState { get; }
        string CurrentHelp { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CurrentKeyboardShortcut { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray GetCurrentSelection();
        string CurrentDefaultAction { [return: MarshalAs(UnmanagedType.BStr)] get; }
        int CachedChildId { get; }
        string CachedName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CachedValue { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CachedDescription { [return: MarshalAs(UnmanagedType.BStr)] get; }
        uint CachedRole { get; }
        uint CachedState { get; }
        string CachedHelp { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string CachedKeyboardShortcut { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        IUIAutomationElementArray GetCachedSelection();
        string CachedDefaultAction { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        IAccessible GetIAccessible();
    }

    /// <summary>
    /// The UI Automation object (CLSID_CUIAutomation), created with new as a type-library import
    /// allows.
    /// </summary>
    [ComImport, Guid("30CBE57D-D9D0-452A-AB13-7AC5AC4825EE"), CoClass(typeof(CUIAutomationClass))]
    public interface CUIAutomation : IUIAutomation
    {
    }

    [ComImport, Guid("FF48DBA4-60EF-4201-AA87-54103EEF594E"), ClassInterface(ClassInterfaceType.None)]
    public class CUIAutomationClass
    {
    }

    /// <summary>
    /// The Windows 8 UI Automation object (CLSID_CUIAutomation8).
    /// </summary>
    [ComImport, Guid("30CBE57D-D9D0-452A-AB13-7AC5AC4825EE"), CoClass(typeof(CUIAutomation8Class))]
    public interface CUIAutomation8 : IUIAutomation
    {
    }

    [ComImport, Guid("E22AD333-B25F-460C-83D0-0581107395C9"), ClassInterface(ClassInterfaceType.None)]
    public class CUIAutomation8Class
    {
    }
}
