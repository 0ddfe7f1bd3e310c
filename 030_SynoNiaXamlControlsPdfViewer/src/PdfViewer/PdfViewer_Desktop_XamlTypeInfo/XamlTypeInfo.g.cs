namespace PdfViewer.PdfViewer_Desktop_XamlTypeInfo
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Runtime.InteropServices;
    using global::Microsoft.UI.Xaml;
    using global::Microsoft.UI.Xaml.Data;
    using global::Microsoft.UI.Xaml.Interop;
    using global::Microsoft.UI.Xaml.Markup;
    
    partial class XamlTypeInfoProvider
    {
        private List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if(_otherProviders == null)
                {
                    List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> otherProviders = new List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
                    global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider provider;
                    provider = new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();
                    otherProviders.Add(provider);
                    provider = new global::Controls.Controls_Desktop_XamlTypeInfo.XamlMetaDataProvider();
                    otherProviders.Add(provider);
                    this._otherProviders = otherProviders;
                }
                return _otherProviders;
            }
        }

        global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType notConstructibleXamlType = null;
            foreach(global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider provider in OtherProviders)
            {
                xamlType = provider.GetXamlType(typeName);
                if(xamlType != null)
                {
                    if(xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    notConstructibleXamlType = xamlType;
                }
            }
            return notConstructibleXamlType;
        }
        
        global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            global::Microsoft.UI.Xaml.Markup.IXamlType notConstructibleXamlType = null;
            foreach(global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider provider in OtherProviders)
            {
                xamlType = provider.GetXamlType(type);
                if(xamlType != null)
                {
                    if(xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    notConstructibleXamlType = xamlType;
                }
            }
            return notConstructibleXamlType;
        }
    }
}

namespace PdfViewer.PdfViewer_Desktop_XamlTypeInfo
{
    partial class XamlTypeInfoProvider
    {
        // Property Getters
        object get_0_TelerikResourceDictionary_UwpSource(object instance)
        {
            return (string)((global::SynoNia.Xaml.Controls.TelerikResourceDictionary)instance).UwpSource;
        }
        object get_1_TelerikResourceDictionary_DesktopSource(object instance)
        {
            return (string)((global::SynoNia.Xaml.Controls.TelerikResourceDictionary)instance).DesktopSource;
        }
        object get_2_RadPdfViewerToolBar_HasPrintButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPrintButton;
        }
        object get_3_RadPdfViewerToolBar_HasSignatureButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasSignatureButton;
        }
        object get_4_RadPdfViewerToolBar_RadPdfViewer(object instance)
        {
            return (global::SynoNia.Xaml.Controls.RadPdfViewer)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).RadPdfViewer;
        }
        object get_5_RadPdfViewerToolBar_HasOpenButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasOpenButton;
        }
        object get_6_RadPdfViewerToolBar_HasSaveButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasSaveButton;
        }
        object get_7_RadPdfViewerToolBar_HasCounterclockwiseButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasCounterclockwiseButton;
        }
        object get_8_RadPdfViewerToolBar_HasClockwiseButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasClockwiseButton;
        }
        object get_9_RadPdfViewerToolBar_HasPageUpButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPageUpButton;
        }
        object get_10_RadPdfViewerToolBar_HasPageDownButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPageDownButton;
        }
        object get_11_RadPdfViewerToolBar_HasPagesCountGroup(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPagesCountGroup;
        }
        object get_12_RadPdfViewerToolBar_HasZoomInButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasZoomInButton;
        }
        object get_13_RadPdfViewerToolBar_HasZoomOutButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasZoomOutButton;
        }
        object get_14_RadPdfViewerToolBar_HasPercentComboBox(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPercentComboBox;
        }
        object get_15_RadPdfViewerToolBar_HasFitToWidthButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasFitToWidthButton;
        }
        object get_16_RadPdfViewerToolBar_HasFitToPageButton(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasFitToPageButton;
        }
        object get_17_RadPdfViewerToolBar_HasPanTextSelectionGroup(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPanTextSelectionGroup;
        }
        object get_18_RadPdfViewer_KeyBindings(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.KeyBindings)((global::SynoNia.Xaml.Controls.RadPdfViewer)instance).KeyBindings;
        }
        object get_19_RadPdfViewer_SignatureValidationProperties(object instance)
        {
            return (global::Telerik.Windows.Documents.Fixed.Model.DigitalSignatures.SignatureValidationProperties)((global::SynoNia.Xaml.Controls.RadPdfViewer)instance).SignatureValidationProperties;
        }
        object get_20_RadPdfViewer_DocumentSource(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentStreamSource)((global::SynoNia.Xaml.Controls.RadPdfViewer)instance).DocumentSource;
        }
        object get_21_FixedDocumentViewerBase_Document(object instance)
        {
            return (global::Telerik.Windows.Documents.Fixed.Model.RadFixedDocument)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).Document;
        }
        object get_22_FixedDocumentViewerBase_Settings(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerSettings)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).Settings;
        }
        object get_23_FixedDocumentViewerBase_ScaleFactor(object instance)
        {
            return (double)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).ScaleFactor;
        }
        object get_24_FixedDocumentViewerBase_SelectionFill(object instance)
        {
            return (global::Microsoft.UI.Xaml.Media.Brush)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).SelectionFill;
        }
        object get_25_FixedDocumentViewerBase_CurrentPageNumber(object instance)
        {
            return (int)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).CurrentPageNumber;
        }
        object get_26_FixedDocumentViewerBase_CommandDescriptors(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.Commands.Descriptors.CommandDescriptors)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).CommandDescriptors;
        }
        object get_27_FixedDocumentViewerBase_DefaultImportSettings(object instance)
        {
            return (global::Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Import.PdfImportSettings)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).DefaultImportSettings;
        }
        object get_28_FixedDocumentViewerBase_CurrentPage(object instance)
        {
            return (global::Telerik.Windows.Documents.Fixed.Model.RadFixedPage)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).CurrentPage;
        }
        object get_29_FixedDocumentViewerBase_PagesCount(object instance)
        {
            return (int)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).PagesCount;
        }
        object get_30_FixedDocumentViewerBase_FixedDocumentPresenter(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.IFixedDocumentPresenter)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).FixedDocumentPresenter;
        }
        object get_31_FixedDocumentViewerBase_Cursors(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.Cursors)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).Cursors;
        }
        object get_32_FixedDocumentViewerBase_RotationAngle(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.RotationAngle)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).RotationAngle;
        }
        object get_33_FixedDocumentViewerBase_ScaleMode(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.ScaleMode)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).ScaleMode;
        }
        object get_34_FixedDocumentViewerBase_HorizontalScrollBar(object instance)
        {
            return (global::Microsoft.UI.Xaml.Controls.ScrollBar)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).HorizontalScrollBar;
        }
        object get_35_FixedDocumentViewerBase_VerticalScrollBar(object instance)
        {
            return (global::Microsoft.UI.Xaml.Controls.ScrollBar)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).VerticalScrollBar;
        }
        object get_36_FixedDocumentViewerBase_Mode(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerMode)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).Mode;
        }
        object get_37_FixedDocumentViewerBase_HorizontalScrollOffset(object instance)
        {
            return (double)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).HorizontalScrollOffset;
        }
        object get_38_FixedDocumentViewerBase_VerticalScrollOffset(object instance)
        {
            return (double)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).VerticalScrollOffset;
        }
        object get_39_FixedDocumentViewerBase_CanHorizontallyScroll(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).CanHorizontallyScroll;
        }
        object get_40_FixedDocumentViewerBase_CanVerticallyScroll(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).CanVerticallyScroll;
        }
        object get_41_RadControl_CurrentVisualState(object instance)
        {
            return (string)((global::SynoNia.Xaml.Controls.RadControl)instance).CurrentVisualState;
        }
        object get_42_FixedDocumentPresenterBase_Owner(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentPresenterBase)instance).Owner;
        }
        object get_43_FixedDocumentPresenterBase_CurrentPage(object instance)
        {
            return (global::Telerik.Windows.Documents.Fixed.Model.RadFixedPage)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentPresenterBase)instance).CurrentPage;
        }
        object get_44_FixedDocumentPresenterBase_PointerHandlersController(object instance)
        {
            return (global::SynoNia.Xaml.Controls.PdfViewer.PointerHandlersController)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentPresenterBase)instance).PointerHandlersController;
        }
        object get_45_FixedDocumentPresenterBase_VisiblePagesCacheOffset(object instance)
        {
            return (int)((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentPresenterBase)instance).VisiblePagesCacheOffset;
        }
        object get_46_RadBusyIndicator_AnimationStyle(object instance)
        {
            return (global::SynoNia.Xaml.Controls.Primitives.AnimationStyle)((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).AnimationStyle;
        }
        object get_47_RadBusyIndicator_InitialDelay(object instance)
        {
            return (global::System.TimeSpan)((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).InitialDelay;
        }
        object get_48_RadBusyIndicator_IsActive(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).IsActive;
        }
        object get_49_RadBusyIndicator_ContentPosition(object instance)
        {
            return (global::SynoNia.Xaml.Controls.Primitives.ContentPosition)((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).ContentPosition;
        }
        object get_50_RadBusyIndicator_IndicatorAnimationStyle(object instance)
        {
            return (global::Microsoft.UI.Xaml.Style)((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).IndicatorAnimationStyle;
        }
        object get_51_RadBusyIndicator_OverlayBackground(object instance)
        {
            return (global::Microsoft.UI.Xaml.Media.Brush)((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).OverlayBackground;
        }
        object get_52_RadContentControl_CurrentVisualState(object instance)
        {
            return (string)((global::SynoNia.Xaml.Controls.RadContentControl)instance).CurrentVisualState;
        }
        object get_53_RadContentControl_IsLoaded(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadContentControl)instance).IsLoaded;
        }
        object get_54_RadContentControl_IsTemplateApplied(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadContentControl)instance).IsTemplateApplied;
        }
        object get_55_RadContentControl_IsFocused(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.RadContentControl)instance).IsFocused;
        }
        object get_56_LocalizationManagerBase_ResourceManager(object instance)
        {
            return (global::Telerik.Core.ResourceManager)((global::Telerik.Core.LocalizationManagerBase)instance).ResourceManager;
        }
        object get_57_LocalizationManagerBase_ResourceContext(object instance)
        {
            return (global::Microsoft.Windows.ApplicationModel.Resources.ResourceContext)((global::Telerik.Core.LocalizationManagerBase)instance).ResourceContext;
        }
        object get_58_LocalizationManagerBase_DefaultResourceMap(object instance)
        {
            return (global::Microsoft.Windows.ApplicationModel.Resources.ResourceMap)((global::Telerik.Core.LocalizationManagerBase)instance).DefaultResourceMap;
        }
        object get_59_LocalizationManagerBase_UserResourceMap(object instance)
        {
            return (global::Microsoft.Windows.ApplicationModel.Resources.ResourceMap)((global::Telerik.Core.LocalizationManagerBase)instance).UserResourceMap;
        }
        object get_60_LocalizationManagerBase_StringLoader(object instance)
        {
            return (global::Telerik.Core.IStringResourceLoader)((global::Telerik.Core.LocalizationManagerBase)instance).StringLoader;
        }
        object get_61_LocalizationManager_PropertyName(object instance)
        {
            return (string)global::Telerik.Core.LocalizationManager.GetPropertyName((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        object get_62_LocalizationManager_Key(object instance)
        {
            return (string)global::Telerik.Core.LocalizationManager.GetKey((global::Microsoft.UI.Xaml.DependencyObject)instance);
        }
        object get_63_RangeControlBase_Minimum(object instance)
        {
            return (double)((global::SynoNia.Xaml.Controls.Primitives.RangeControlBase)instance).Minimum;
        }
        object get_64_RangeControlBase_Maximum(object instance)
        {
            return (double)((global::SynoNia.Xaml.Controls.Primitives.RangeControlBase)instance).Maximum;
        }
        object get_65_RadNumericBox_Value(object instance)
        {
            return (double?)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).Value;
        }
        object get_66_RadNumericBox_ValueFormat(object instance)
        {
            return (string)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).ValueFormat;
        }
        object get_67_RadNumericBox_ButtonsVisibility(object instance)
        {
            return (global::Microsoft.UI.Xaml.Visibility)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).ButtonsVisibility;
        }
        object get_68_RadNumericBox_InputScope(object instance)
        {
            return (global::Microsoft.UI.Xaml.Input.InputScopeNameValue)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).InputScope;
        }
        object get_69_RadNumericBox_AllowNullValue(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).AllowNullValue;
        }
        object get_70_RadNumericBox_DecimalSeparatorKey(object instance)
        {
            return (int)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).DecimalSeparatorKey;
        }
        object get_71_RadNumericBox_AcceptsDecimalSeparator(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).AcceptsDecimalSeparator;
        }
        object get_72_RadNumericBox_IsEditable(object instance)
        {
            return (bool)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).IsEditable;
        }
        object get_73_RadNumericBox_TextBoxVisibility(object instance)
        {
            return (global::Microsoft.UI.Xaml.Visibility)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).TextBoxVisibility;
        }
        object get_74_RadNumericBox_Watermark(object instance)
        {
            return (object)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).Watermark;
        }
        object get_75_RadNumericBox_WatermarkTemplate(object instance)
        {
            return (global::Microsoft.UI.Xaml.DataTemplate)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).WatermarkTemplate;
        }
        object get_76_RadNumericBox_IncreaseButtonStyle(object instance)
        {
            return (global::Microsoft.UI.Xaml.Style)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).IncreaseButtonStyle;
        }
        object get_77_RadNumericBox_DecreaseButtonStyle(object instance)
        {
            return (global::Microsoft.UI.Xaml.Style)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).DecreaseButtonStyle;
        }
        object get_78_RadNumericBox_ValueFormatSelector(object instance)
        {
            return (global::System.Func<global::System.Double, global::System.String>)((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).ValueFormatSelector;
        }

        // Property Setters
        void set_0_TelerikResourceDictionary_UwpSource(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.TelerikResourceDictionary)instance).UwpSource = (string)Value;
        }
        void set_1_TelerikResourceDictionary_DesktopSource(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.TelerikResourceDictionary)instance).DesktopSource = (string)Value;
        }
        void set_2_RadPdfViewerToolBar_HasPrintButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPrintButton = (bool)Value;
        }
        void set_3_RadPdfViewerToolBar_HasSignatureButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasSignatureButton = (bool)Value;
        }
        void set_4_RadPdfViewerToolBar_RadPdfViewer(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).RadPdfViewer = (global::SynoNia.Xaml.Controls.RadPdfViewer)Value;
        }
        void set_5_RadPdfViewerToolBar_HasOpenButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasOpenButton = (bool)Value;
        }
        void set_6_RadPdfViewerToolBar_HasSaveButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasSaveButton = (bool)Value;
        }
        void set_7_RadPdfViewerToolBar_HasCounterclockwiseButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasCounterclockwiseButton = (bool)Value;
        }
        void set_8_RadPdfViewerToolBar_HasClockwiseButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasClockwiseButton = (bool)Value;
        }
        void set_9_RadPdfViewerToolBar_HasPageUpButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPageUpButton = (bool)Value;
        }
        void set_10_RadPdfViewerToolBar_HasPageDownButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPageDownButton = (bool)Value;
        }
        void set_11_RadPdfViewerToolBar_HasPagesCountGroup(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPagesCountGroup = (bool)Value;
        }
        void set_12_RadPdfViewerToolBar_HasZoomInButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasZoomInButton = (bool)Value;
        }
        void set_13_RadPdfViewerToolBar_HasZoomOutButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasZoomOutButton = (bool)Value;
        }
        void set_14_RadPdfViewerToolBar_HasPercentComboBox(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPercentComboBox = (bool)Value;
        }
        void set_15_RadPdfViewerToolBar_HasFitToWidthButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasFitToWidthButton = (bool)Value;
        }
        void set_16_RadPdfViewerToolBar_HasFitToPageButton(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasFitToPageButton = (bool)Value;
        }
        void set_17_RadPdfViewerToolBar_HasPanTextSelectionGroup(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewerToolBar)instance).HasPanTextSelectionGroup = (bool)Value;
        }
        void set_19_RadPdfViewer_SignatureValidationProperties(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewer)instance).SignatureValidationProperties = (global::Telerik.Windows.Documents.Fixed.Model.DigitalSignatures.SignatureValidationProperties)Value;
        }
        void set_20_RadPdfViewer_DocumentSource(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.RadPdfViewer)instance).DocumentSource = (global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentStreamSource)Value;
        }
        void set_21_FixedDocumentViewerBase_Document(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).Document = (global::Telerik.Windows.Documents.Fixed.Model.RadFixedDocument)Value;
        }
        void set_22_FixedDocumentViewerBase_Settings(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).Settings = (global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerSettings)Value;
        }
        void set_23_FixedDocumentViewerBase_ScaleFactor(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).ScaleFactor = (double)Value;
        }
        void set_24_FixedDocumentViewerBase_SelectionFill(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).SelectionFill = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        void set_25_FixedDocumentViewerBase_CurrentPageNumber(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).CurrentPageNumber = (int)Value;
        }
        void set_26_FixedDocumentViewerBase_CommandDescriptors(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).CommandDescriptors = (global::SynoNia.Xaml.Controls.PdfViewer.Commands.Descriptors.CommandDescriptors)Value;
        }
        void set_27_FixedDocumentViewerBase_DefaultImportSettings(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).DefaultImportSettings = (global::Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Import.PdfImportSettings)Value;
        }
        void set_30_FixedDocumentViewerBase_FixedDocumentPresenter(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).FixedDocumentPresenter = (global::SynoNia.Xaml.Controls.PdfViewer.IFixedDocumentPresenter)Value;
        }
        void set_33_FixedDocumentViewerBase_ScaleMode(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).ScaleMode = (global::SynoNia.Xaml.Controls.PdfViewer.ScaleMode)Value;
        }
        void set_36_FixedDocumentViewerBase_Mode(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerBase)instance).Mode = (global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentViewerMode)Value;
        }
        void set_45_FixedDocumentPresenterBase_VisiblePagesCacheOffset(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.PdfViewer.FixedDocumentPresenterBase)instance).VisiblePagesCacheOffset = (int)Value;
        }
        void set_46_RadBusyIndicator_AnimationStyle(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).AnimationStyle = (global::SynoNia.Xaml.Controls.Primitives.AnimationStyle)Value;
        }
        void set_47_RadBusyIndicator_InitialDelay(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).InitialDelay = (global::System.TimeSpan)Value;
        }
        void set_48_RadBusyIndicator_IsActive(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).IsActive = (bool)Value;
        }
        void set_49_RadBusyIndicator_ContentPosition(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).ContentPosition = (global::SynoNia.Xaml.Controls.Primitives.ContentPosition)Value;
        }
        void set_50_RadBusyIndicator_IndicatorAnimationStyle(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).IndicatorAnimationStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        void set_51_RadBusyIndicator_OverlayBackground(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.RadBusyIndicator)instance).OverlayBackground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        void set_59_LocalizationManagerBase_UserResourceMap(object instance, object Value)
        {
            ((global::Telerik.Core.LocalizationManagerBase)instance).UserResourceMap = (global::Microsoft.Windows.ApplicationModel.Resources.ResourceMap)Value;
        }
        void set_60_LocalizationManagerBase_StringLoader(object instance, object Value)
        {
            ((global::Telerik.Core.LocalizationManagerBase)instance).StringLoader = (global::Telerik.Core.IStringResourceLoader)Value;
        }
        void set_61_LocalizationManager_PropertyName(object instance, object Value)
        {
            global::Telerik.Core.LocalizationManager.SetPropertyName((global::Microsoft.UI.Xaml.DependencyObject)instance, (string)Value);
        }
        void set_62_LocalizationManager_Key(object instance, object Value)
        {
            global::Telerik.Core.LocalizationManager.SetKey((global::Microsoft.UI.Xaml.DependencyObject)instance, (string)Value);
        }
        void set_63_RangeControlBase_Minimum(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.RangeControlBase)instance).Minimum = (double)Value;
        }
        void set_64_RangeControlBase_Maximum(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Primitives.RangeControlBase)instance).Maximum = (double)Value;
        }
        void set_65_RadNumericBox_Value(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).Value = (double?)Value;
        }
        void set_66_RadNumericBox_ValueFormat(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).ValueFormat = (string)Value;
        }
        void set_67_RadNumericBox_ButtonsVisibility(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).ButtonsVisibility = (global::Microsoft.UI.Xaml.Visibility)Value;
        }
        void set_68_RadNumericBox_InputScope(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).InputScope = (global::Microsoft.UI.Xaml.Input.InputScopeNameValue)Value;
        }
        void set_69_RadNumericBox_AllowNullValue(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).AllowNullValue = (bool)Value;
        }
        void set_70_RadNumericBox_DecimalSeparatorKey(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).DecimalSeparatorKey = (int)Value;
        }
        void set_71_RadNumericBox_AcceptsDecimalSeparator(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).AcceptsDecimalSeparator = (bool)Value;
        }
        void set_72_RadNumericBox_IsEditable(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).IsEditable = (bool)Value;
        }
        void set_73_RadNumericBox_TextBoxVisibility(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).TextBoxVisibility = (global::Microsoft.UI.Xaml.Visibility)Value;
        }
        void set_74_RadNumericBox_Watermark(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).Watermark = (object)Value;
        }
        void set_75_RadNumericBox_WatermarkTemplate(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).WatermarkTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        void set_76_RadNumericBox_IncreaseButtonStyle(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).IncreaseButtonStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        void set_77_RadNumericBox_DecreaseButtonStyle(object instance, object Value)
        {
            ((global::SynoNia.Xaml.Controls.Input.RadNumericBox)instance).DecreaseButtonStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
    }
}
