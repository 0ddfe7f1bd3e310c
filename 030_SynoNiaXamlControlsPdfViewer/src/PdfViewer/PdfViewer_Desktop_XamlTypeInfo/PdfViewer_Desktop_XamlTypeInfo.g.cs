#pragma warning disable 1591

namespace PdfViewer.PdfViewer_Desktop_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 1.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal partial class XamlTypeInfoProvider
    {
        private void set_78_RadNumericBox_ValueFormatSelector(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).ValueFormatSelector = (global::Telerik.Core.IFormatSelector)Value;
        }
        private object get_79_RadNumericBox_ValueString(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).ValueString;
        }
        private object get_80_RangeInputBase_SmallChange(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Primitives.RangeInputBase)instance).SmallChange;
        }
        private void set_80_RangeInputBase_SmallChange(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.RangeInputBase)instance).SmallChange = (global::System.Double)Value;
        }
        private object get_81_RangeInputBase_LargeChange(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Primitives.RangeInputBase)instance).LargeChange;
        }
        private void set_81_RangeInputBase_LargeChange(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.RangeInputBase)instance).LargeChange = (global::System.Double)Value;
        }
        private object get_82_RadHeaderedControl_Header(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadHeaderedControl)instance).Header;
        }
        private void set_82_RadHeaderedControl_Header(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadHeaderedControl)instance).Header = (object)Value;
        }
        private object get_83_RadHeaderedControl_HeaderTemplate(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadHeaderedControl)instance).HeaderTemplate;
        }
        private void set_83_RadHeaderedControl_HeaderTemplate(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadHeaderedControl)instance).HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_84_RadHeaderedControl_HeaderStyle(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadHeaderedControl)instance).HeaderStyle;
        }
        private void set_84_RadHeaderedControl_HeaderStyle(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadHeaderedControl)instance).HeaderStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_85_UserThemeResources_DarkResourcesPath(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.UserThemeResources)instance).DarkResourcesPath;
        }
        private void set_85_UserThemeResources_DarkResourcesPath(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.UserThemeResources)instance).DarkResourcesPath = (global::System.String)Value;
        }
        private object get_86_UserThemeResources_LightResourcesPath(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.UserThemeResources)instance).LightResourcesPath;
        }
        private void set_86_UserThemeResources_LightResourcesPath(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.UserThemeResources)instance).LightResourcesPath = (global::System.String)Value;
        }
        private object get_87_UserThemeResources_HighContrastResourcesPath(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.UserThemeResources)instance).HighContrastResourcesPath;
        }
        private void set_87_UserThemeResources_HighContrastResourcesPath(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.UserThemeResources)instance).HighContrastResourcesPath = (global::System.String)Value;
        }
        private object get_88_RadWindow_BorderBackground(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).BorderBackground;
        }
        private void set_88_RadWindow_BorderBackground(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).BorderBackground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_89_RadWindow_ModalBackground(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).ModalBackground;
        }
        private void set_89_RadWindow_ModalBackground(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).ModalBackground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_90_RadWindow_IconTemplate(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).IconTemplate;
        }
        private void set_90_RadWindow_IconTemplate(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).IconTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_91_RadWindow_Icon(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).Icon;
        }
        private void set_91_RadWindow_Icon(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).Icon = (object)Value;
        }
        private object get_92_RadWindow_WindowStartupLocation(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).WindowStartupLocation;
        }
        private void set_92_RadWindow_WindowStartupLocation(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).WindowStartupLocation = (global::SynoNia.Xaml.Controls.WindowStartupLocation)Value;
        }
        private object get_93_RadWindow_DialogResult(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).DialogResult;
        }
        private void set_93_RadWindow_DialogResult(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).DialogResult = (global::System.Nullable<global::System.Boolean>)Value;
        }
        private object get_94_RadWindow_PromptResult(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).PromptResult;
        }
        private void set_94_RadWindow_PromptResult(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).PromptResult = (global::System.String)Value;
        }
        private object get_95_RadWindow_RestoreMinimizedLocation(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).RestoreMinimizedLocation;
        }
        private void set_95_RadWindow_RestoreMinimizedLocation(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).RestoreMinimizedLocation = (global::System.Boolean)Value;
        }
        private object get_96_RadWindow_IsRestricted(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).IsRestricted;
        }
        private void set_96_RadWindow_IsRestricted(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).IsRestricted = (global::System.Boolean)Value;
        }
        private object get_97_RadWindow_RestrictedAreaMargin(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).RestrictedAreaMargin;
        }
        private void set_97_RadWindow_RestrictedAreaMargin(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).RestrictedAreaMargin = (global::Microsoft.UI.Xaml.Thickness)Value;
        }
        private object get_98_RadWindow_IsRestrictedWhenMaximized(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).IsRestrictedWhenMaximized;
        }
        private void set_98_RadWindow_IsRestrictedWhenMaximized(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).IsRestrictedWhenMaximized = (global::System.Boolean)Value;
        }
        private object get_99_RadWindow_OutOfBrowserOwner(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadWindow)instance).OutOfBrowserOwner;
        }
        private void set_99_RadWindow_OutOfBrowserOwner(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadWindow)instance).OutOfBrowserOwner = (global::Microsoft.UI.Xaml.Window)Value;
        }
        private object get_100_WindowBase_IsModal(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).IsModal;
        }
        private object get_101_WindowBase_IsOpen(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).IsOpen;
        }
        private object get_102_WindowBase_IsTopmost(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).IsTopmost;
        }
        private void set_102_WindowBase_IsTopmost(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).IsTopmost = (global::System.Boolean)Value;
        }
        private object get_103_WindowBase_CaptionHeight(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).CaptionHeight;
        }
        private void set_103_WindowBase_CaptionHeight(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).CaptionHeight = (global::System.Double)Value;
        }
        private object get_104_WindowBase_ResizeBorder(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).ResizeBorder;
        }
        private void set_104_WindowBase_ResizeBorder(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).ResizeBorder = (global::Microsoft.UI.Xaml.Thickness)Value;
        }
        private object get_105_WindowBase_Left(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).Left;
        }
        private void set_105_WindowBase_Left(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).Left = (global::System.Double)Value;
        }
        private object get_106_WindowBase_Top(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).Top;
        }
        private void set_106_WindowBase_Top(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).Top = (global::System.Double)Value;
        }
        private object get_107_WindowBase_IsResizing(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).IsResizing;
        }
        private object get_108_WindowBase_IsDragging(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).IsDragging;
        }
        private object get_109_WindowBase_IsLayoutChanging(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).IsLayoutChanging;
        }
        private object get_110_WindowBase_WindowState(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).WindowState;
        }
        private void set_110_WindowBase_WindowState(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).WindowState = (global::SynoNia.Xaml.Controls.WindowState)Value;
        }
        private object get_111_WindowBase_ResizeMode(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).ResizeMode;
        }
        private void set_111_WindowBase_ResizeMode(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).ResizeMode = (global::SynoNia.Xaml.Controls.ResizeMode)Value;
        }
        private object get_112_WindowBase_CanClose(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).CanClose;
        }
        private void set_112_WindowBase_CanClose(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).CanClose = (global::System.Boolean)Value;
        }
        private object get_113_WindowBase_CanMove(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).CanMove;
        }
        private void set_113_WindowBase_CanMove(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).CanMove = (global::System.Boolean)Value;
        }
        private object get_114_WindowBase_IsActiveWindow(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).IsActiveWindow;
        }
        private object get_115_WindowBase_SizeToContent(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).SizeToContent;
        }
        private void set_115_WindowBase_SizeToContent(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).SizeToContent = (global::System.Boolean)Value;
        }
        private object get_116_WindowBase_HideMaximizeButton(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).HideMaximizeButton;
        }
        private void set_116_WindowBase_HideMaximizeButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).HideMaximizeButton = (global::System.Boolean)Value;
        }
        private object get_117_WindowBase_HideMinimizeButton(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).HideMinimizeButton;
        }
        private void set_117_WindowBase_HideMinimizeButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).HideMinimizeButton = (global::System.Boolean)Value;
        }
        private object get_118_WindowBase_Owner(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.WindowBase)instance).Owner;
        }
        private void set_118_WindowBase_Owner(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.WindowBase)instance).Owner = (global::Microsoft.UI.Xaml.Controls.ContentControl)Value;
        }
        private object get_119_HeaderedContentControl_HasHeader(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.HeaderedContentControl)instance).HasHeader;
        }
        private object get_120_HeaderedContentControl_IsFocused(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.HeaderedContentControl)instance).IsFocused;
        }
        private object get_121_HeaderedContentControl_Header(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.HeaderedContentControl)instance).Header;
        }
        private void set_121_HeaderedContentControl_Header(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.HeaderedContentControl)instance).Header = (object)Value;
        }
        private object get_122_HeaderedContentControl_FocusVisualStyle(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.HeaderedContentControl)instance).FocusVisualStyle;
        }
        private void set_122_HeaderedContentControl_FocusVisualStyle(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.HeaderedContentControl)instance).FocusVisualStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_123_HeaderedContentControl_HeaderTemplate(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.HeaderedContentControl)instance).HeaderTemplate;
        }
        private void set_123_HeaderedContentControl_HeaderTemplate(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.HeaderedContentControl)instance).HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_124_HeaderedContentControl_HeaderTemplateSelector(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.HeaderedContentControl)instance).HeaderTemplateSelector;
        }
        private void set_124_HeaderedContentControl_HeaderTemplateSelector(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.HeaderedContentControl)instance).HeaderTemplateSelector = (global::Microsoft.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
        private object get_125_RadWindow_ResponseButton(object instance)
        {
            return global::SynoNia.Xaml.Controls.RadWindow.GetResponseButton((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        private void set_125_RadWindow_ResponseButton(object instance, object Value)
        {
            global::SynoNia.Xaml.Controls.RadWindow.SetResponseButton((global::Microsoft.UI.Xaml.DependencyObject)instance, (global::SynoNia.Xaml.Controls.ResponseButton)Value);
        }
        private object get_126_RadButton_Command(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadButton)instance).Command;
        }
        private void set_126_RadButton_Command(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadButton)instance).Command = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_127_RadButton_CommandParameter(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadButton)instance).CommandParameter;
        }
        private void set_127_RadButton_CommandParameter(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadButton)instance).CommandParameter = (object)Value;
        }
        private object get_128_RadButton_CommandTarget(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.RadButton)instance).CommandTarget;
        }
        private void set_128_RadButton_CommandTarget(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadButton)instance).CommandTarget = (global::Microsoft.UI.Xaml.UIElement)Value;
        }
        private object get_129_PasswordRequiredDialog_Password(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.PasswordRequiredDialog)instance).Password;
        }
        private void set_129_PasswordRequiredDialog_Password(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.PasswordRequiredDialog)instance).Password = (global::System.String)Value;
        }
        private object get_130_SignaturePropertiesDialog_ViewModelCreator(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.SignaturePropertiesDialog)instance).ViewModelCreator;
        }
        private void set_130_SignaturePropertiesDialog_ViewModelCreator(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.SignaturePropertiesDialog)instance).ViewModelCreator = (global::System.Func<global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.SignaturePropertiesDialogContext, global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.ViewModels.SignaturePropertiesDialogViewModel>)Value;
        }
        private object get_131_SignSignatureDialog_ViewModelCreator(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.SignSignatureDialog)instance).ViewModelCreator;
        }
        private void set_131_SignSignatureDialog_ViewModelCreator(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.SignSignatureDialog)instance).ViewModelCreator = (global::System.Func<global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.SignSignatureDialogContext, global::SynoNia.Xaml.Controls.PdfViewer.Dialogs.ViewModels.SignSignatureDialogViewModel>)Value;
        }
        private object get_132_BusyIndicatorAnimationAdapter_Animation(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Primitives.BusyIndicator.BusyIndicatorAnimationAdapter)instance).Animation;
        }
        private void set_132_BusyIndicatorAnimationAdapter_Animation(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.BusyIndicator.BusyIndicatorAnimationAdapter)instance).Animation = (global::Microsoft.UI.Xaml.Media.Animation.Storyboard)Value;
        }
        private object get_133_RadRadialMenu_Items(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).Items;
        }
        private object get_134_RadialMenuItem_ChildItems(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).ChildItems;
        }
        private object get_135_RadialMenuItem_ToolTipContent(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).ToolTipContent;
        }
        private void set_135_RadialMenuItem_ToolTipContent(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).ToolTipContent = (object)Value;
        }
        private object get_136_RadialMenuItem_CommandParameter(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).CommandParameter;
        }
        private void set_136_RadialMenuItem_CommandParameter(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).CommandParameter = (object)Value;
        }
        private object get_137_RadialMenuItem_IsEnabled(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).IsEnabled;
        }
        private void set_137_RadialMenuItem_IsEnabled(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).IsEnabled = (global::System.Boolean)Value;
        }
        private object get_138_RadialMenuItem_Command(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).Command;
        }
        private void set_138_RadialMenuItem_Command(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).Command = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_139_RadialMenuItem_ParentItem(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).ParentItem;
        }
        private object get_140_RadialMenuItem_IsSelected(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).IsSelected;
        }
        private void set_140_RadialMenuItem_IsSelected(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).IsSelected = (global::System.Boolean)Value;
        }
        private object get_141_RadialMenuItem_GroupName(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).GroupName;
        }
        private void set_141_RadialMenuItem_GroupName(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).GroupName = (global::System.String)Value;
        }
        private object get_142_RadialMenuItem_Selectable(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).Selectable;
        }
        private void set_142_RadialMenuItem_Selectable(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).Selectable = (global::System.Boolean)Value;
        }
        private object get_143_RadialMenuItem_Deselectable(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).Deselectable;
        }
        private void set_143_RadialMenuItem_Deselectable(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).Deselectable = (global::System.Boolean)Value;
        }
        private object get_144_RadialMenuItem_Header(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).Header;
        }
        private void set_144_RadialMenuItem_Header(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).Header = (object)Value;
        }
        private object get_145_RadialMenuItem_IconContent(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).IconContent;
        }
        private void set_145_RadialMenuItem_IconContent(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).IconContent = (object)Value;
        }
        private object get_146_RadialMenuItem_ContentSectorBackground(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).ContentSectorBackground;
        }
        private void set_146_RadialMenuItem_ContentSectorBackground(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuItem)instance).ContentSectorBackground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_147_RadRadialMenu_ShowToolTip(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).ShowToolTip;
        }
        private void set_147_RadRadialMenu_ShowToolTip(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).ShowToolTip = (global::System.Boolean)Value;
        }
        private object get_148_RadRadialMenu_IsOpen(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).IsOpen;
        }
        private void set_148_RadRadialMenu_IsOpen(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).IsOpen = (global::System.Boolean)Value;
        }
        private object get_149_RadRadialMenu_StartAngle(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).StartAngle;
        }
        private void set_149_RadRadialMenu_StartAngle(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).StartAngle = (global::System.Double)Value;
        }
        private object get_150_RadRadialMenu_InnerNavigationRadiusFactor(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).InnerNavigationRadiusFactor;
        }
        private void set_150_RadRadialMenu_InnerNavigationRadiusFactor(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).InnerNavigationRadiusFactor = (global::System.Double)Value;
        }
        private object get_151_RadRadialMenu_InnerRadiusFactor(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).InnerRadiusFactor;
        }
        private void set_151_RadRadialMenu_InnerRadiusFactor(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).InnerRadiusFactor = (global::System.Double)Value;
        }
        private object get_152_RadRadialMenu_OuterRadiusFactor(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).OuterRadiusFactor;
        }
        private void set_152_RadRadialMenu_OuterRadiusFactor(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).OuterRadiusFactor = (global::System.Double)Value;
        }
        private object get_153_RadRadialMenu_ContentMenuBackgroundStyle(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).ContentMenuBackgroundStyle;
        }
        private void set_153_RadRadialMenu_ContentMenuBackgroundStyle(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).ContentMenuBackgroundStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_154_RadRadialMenu_NavigationMenuBackgroundStyle(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).NavigationMenuBackgroundStyle;
        }
        private void set_154_RadRadialMenu_NavigationMenuBackgroundStyle(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).NavigationMenuBackgroundStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_155_RadRadialMenu_CommandService(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).CommandService;
        }
        private object get_156_RadRadialMenu_Commands(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).Commands;
        }
        private object get_157_AttachableObject_Owner(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Primitives.AttachableObject<global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu>)instance).Owner;
        }
        private object get_158_RadRadialMenu_TargetElement(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadRadialMenu)instance).TargetElement;
        }
        private object get_159_RadialMenuTriggerBehavior_AttachTriggers(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuTriggerBehavior)instance).AttachTriggers;
        }
        private void set_159_RadialMenuTriggerBehavior_AttachTriggers(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Navigation.RadialMenuTriggerBehavior)instance).AttachTriggers = (global::SynoNia.Xaml.Controls.Navigation.RadialMenuAttachTriggers)Value;
        }
        private object get_160_AttachableObject_Owner(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Primitives.AttachableObject<global::Microsoft.UI.Xaml.FrameworkElement>)instance).Owner;
        }
        private object get_161_ChartAnnotationLabelDefinition_Format(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Chart.ChartAnnotationLabelDefinition)instance).Format;
        }
        private void set_161_ChartAnnotationLabelDefinition_Format(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Chart.ChartAnnotationLabelDefinition)instance).Format = (global::System.String)Value;
        }
        private object get_162_ChartAnnotationLabelDefinition_LabelTemplate(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Chart.ChartAnnotationLabelDefinition)instance).LabelTemplate;
        }
        private void set_162_ChartAnnotationLabelDefinition_LabelTemplate(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Chart.ChartAnnotationLabelDefinition)instance).LabelTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_163_ChartAnnotationLabelDefinition_DefaultVisualStyle(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Chart.ChartAnnotationLabelDefinition)instance).DefaultVisualStyle;
        }
        private void set_163_ChartAnnotationLabelDefinition_DefaultVisualStyle(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Chart.ChartAnnotationLabelDefinition)instance).DefaultVisualStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_164_ChartAnnotationLabelDefinition_Location(object instance)
        {
            return ((global::SynoNia.Xaml.Controls.Chart.ChartAnnotationLabelDefinition)instance).Location;
        }
    }
}

#pragma warning restore 1591
