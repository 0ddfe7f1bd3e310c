using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution.Recording;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Microsoft.Win32;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.UI.General;
using System.Windows.Media.Animation;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design.UI.DomExplorer;
using ArtOfTest.WebAii.Design.UI.UiCommon;
using ArtOfTest.WebAii.Design.UI.Radar;
using ArtOfTest.WebAii.Design.Facade;
using ArtOfTest.WebAii.Design.Properties;
using System.ComponentModel.Design;
using System.Windows.Automation;

#pragma warning disable 1591

namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    partial class SurfaceContextMenu
    {
        #region " Component Designer generated code "
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void BuildContextMenu()
        {
           
            this.desktopActionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftClickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.specificPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftDoubleClickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.specificPointToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.leftMouseDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.specificPointToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.leftMouseUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.specificPointToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.rightClickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.specificPointToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.rightMouseDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.specificPointToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.rightMouseUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.specificPointToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.dragStartDragStopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dragDropElementToElementMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dragDropElementToWindowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mouseHoverOverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.specificPointToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.wheelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wheelUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wheelDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keyPressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keyDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keyUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.browserActionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDropDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scrollIntoViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.invokeEventToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.invokeScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onBlurToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onChangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onClickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onDblClickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onFocusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onKeyDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onKeyPressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onKeyUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onLoadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onMouseDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onMouseupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onMouseOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onMouseOverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onMouseUpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.onResetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onSubmitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onSubmitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.onUnloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementTopAtWindowTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementBottomAtWindowBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.locateInDomExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addElementToProjectElementsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            
            this.desktopActionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.leftClickToolStripMenuItem,
            this.leftDoubleClickToolStripMenuItem,
            this.leftMouseDownToolStripMenuItem,
            this.leftMouseUpToolStripMenuItem,
            this.rightClickToolStripMenuItem,
            this.rightMouseDownToolStripMenuItem,
            this.rightMouseUpToolStripMenuItem,
            this.dragStartDragStopToolStripMenuItem,
            this.mouseHoverOverToolStripMenuItem,
            this.wheelToolStripMenuItem,
            this.keyPressToolStripMenuItem,
            this.keyDownToolStripMenuItem,
            this.keyUpToolStripMenuItem,
            this.scrollIntoViewToolStripMenuItem});
            this.desktopActionsToolStripMenuItem.Name = "desktopActionsToolStripMenuItem";
            this.desktopActionsToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.desktopActionsToolStripMenuItem.Text = "Desktop Actions";
            this.desktopActionsToolStripMenuItem.Image = Properties.Resources.desktopaction;
            // 
            // leftClickToolStripMenuItem
            // 
            this.leftClickToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.specificPointToolStripMenuItem});
            this.leftClickToolStripMenuItem.Name = "leftClickToolStripMenuItem";
            this.leftClickToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.leftClickToolStripMenuItem.Text = "Left Click";
            // 
            // specificPointToolStripMenuItem
            // 
            this.specificPointToolStripMenuItem.Name = "specificPointToolStripMenuItem";
            this.specificPointToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.specificPointToolStripMenuItem.Text = "Specific Point";
            this.specificPointToolStripMenuItem.Click += new System.EventHandler(this.MouseActionSpecificPoint_Click);
            // 
            // leftDoubleClickToolStripMenuItem
            // 
            this.leftDoubleClickToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.specificPointToolStripMenuItem1});
            this.leftDoubleClickToolStripMenuItem.Name = "leftDoubleClickToolStripMenuItem";
            this.leftDoubleClickToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.leftDoubleClickToolStripMenuItem.Text = "Left Double Click";
            // 
            // specificPointToolStripMenuItem1
            // 
            this.specificPointToolStripMenuItem1.Name = "specificPointToolStripMenuItem1";
            this.specificPointToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.specificPointToolStripMenuItem1.Text = "Specific Point";
            this.specificPointToolStripMenuItem1.Click += new System.EventHandler(this.MouseActionSpecificPoint_Click);
            // 
            // leftMouseDownToolStripMenuItem
            // 
            this.leftMouseDownToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.specificPointToolStripMenuItem2});
            this.leftMouseDownToolStripMenuItem.Name = "leftMouseDownToolStripMenuItem";
            this.leftMouseDownToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.leftMouseDownToolStripMenuItem.Text = "Left Mouse Down";
            // 
            // specificPointToolStripMenuItem2
            // 
            this.specificPointToolStripMenuItem2.Name = "specificPointToolStripMenuItem2";
            this.specificPointToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.specificPointToolStripMenuItem2.Text = "Specific Point";
            this.specificPointToolStripMenuItem2.Click += new System.EventHandler(this.MouseActionSpecificPoint_Click);
            // 
            // leftMouseUpToolStripMenuItem
            // 
            this.leftMouseUpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.specificPointToolStripMenuItem3});
            this.leftMouseUpToolStripMenuItem.Name = "leftMouseUpToolStripMenuItem";
            this.leftMouseUpToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.leftMouseUpToolStripMenuItem.Text = "Left Mouse Up";
            // 
            // specificPointToolStripMenuItem3
            // 
            this.specificPointToolStripMenuItem3.Name = "specificPointToolStripMenuItem3";
            this.specificPointToolStripMenuItem3.Size = new System.Drawing.Size(146, 22);
            this.specificPointToolStripMenuItem3.Text = "Specific Point";
            this.specificPointToolStripMenuItem3.Click += new System.EventHandler(this.MouseActionSpecificPoint_Click);
            // 
            // rightClickToolStripMenuItem
            // 
            this.rightClickToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.specificPointToolStripMenuItem4});
            this.rightClickToolStripMenuItem.Name = "rightClickToolStripMenuItem";
            this.rightClickToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.rightClickToolStripMenuItem.Text = "Right Click";
            // 
            // specificPointToolStripMenuItem4
            // 
            this.specificPointToolStripMenuItem4.Name = "specificPointToolStripMenuItem4";
            this.specificPointToolStripMenuItem4.Size = new System.Drawing.Size(146, 22);
            this.specificPointToolStripMenuItem4.Text = "Specific Point";
            this.specificPointToolStripMenuItem4.Click += new System.EventHandler(this.MouseActionSpecificPoint_Click);
            // 
            // rightMouseDownToolStripMenuItem
            // 
            this.rightMouseDownToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.specificPointToolStripMenuItem5});
            this.rightMouseDownToolStripMenuItem.Name = "rightMouseDownToolStripMenuItem";
            this.rightMouseDownToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.rightMouseDownToolStripMenuItem.Text = "Right Mouse Down";
            // 
            // specificPointToolStripMenuItem5
            // 
            this.specificPointToolStripMenuItem5.Name = "specificPointToolStripMenuItem5";
            this.specificPointToolStripMenuItem5.Size = new System.Drawing.Size(146, 22);
            this.specificPointToolStripMenuItem5.Text = "Specific Point";
            this.specificPointToolStripMenuItem5.Click += new System.EventHandler(this.MouseActionSpecificPoint_Click);
            // 
            // rightMouseUpToolStripMenuItem
            // 
            this.rightMouseUpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.specificPointToolStripMenuItem6});
            this.rightMouseUpToolStripMenuItem.Name = "rightMouseUpToolStripMenuItem";
            this.rightMouseUpToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.rightMouseUpToolStripMenuItem.Text = "Right Mouse Up";
            // 
            // specificPointToolStripMenuItem6
            // 
            this.specificPointToolStripMenuItem6.Name = "specificPointToolStripMenuItem6";
            this.specificPointToolStripMenuItem6.Size = new System.Drawing.Size(146, 22);
            this.specificPointToolStripMenuItem6.Text = "Specific Point";
            this.specificPointToolStripMenuItem6.Click += new System.EventHandler(this.MouseActionSpecificPoint_Click);
            // 
            // dragStartDragStopToolStripMenuItem
            // 
            this.dragStartDragStopToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dragDropElementToElementMenuItem,
            this.dragDropElementToWindowMenuItem});
            this.dragStartDragStopToolStripMenuItem.Name = "dragStartDragStopToolStripMenuItem";
            this.dragStartDragStopToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.dragStartDragStopToolStripMenuItem.Text = "Drag Drop";
            // 
            // dragDropElementToElementMenuItem
            // 
            this.dragDropElementToElementMenuItem.Name = "dragDropElementToElementMenuItem";
            this.dragDropElementToElementMenuItem.Size = new System.Drawing.Size(189, 22);
            this.dragDropElementToElementMenuItem.Text = "Element To Element";
            this.dragDropElementToElementMenuItem.Click += new System.EventHandler(this.dragDropElementToElementMenuItem_Click);
            // 
            // dragDropElementToWindowMenuItem
            // 
            this.dragDropElementToWindowMenuItem.Name = "dragDropElementToWindowMenuItem";
            this.dragDropElementToWindowMenuItem.Size = new System.Drawing.Size(189, 22);
            this.dragDropElementToWindowMenuItem.Text = "Element To Window";
            this.dragDropElementToWindowMenuItem.Click += new System.EventHandler(this.dragDropElementToWindowMenuItem_Click);
            // 
            // mouseHoverOverToolStripMenuItem
            // 
            this.mouseHoverOverToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.specificPointToolStripMenuItem7});
            this.mouseHoverOverToolStripMenuItem.Name = "mouseHoverOverToolStripMenuItem";
            this.mouseHoverOverToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.mouseHoverOverToolStripMenuItem.Text = "Hover Over";
            // 
            // specificPointToolStripMenuItem7
            // 
            this.specificPointToolStripMenuItem7.Name = "specificPointToolStripMenuItem7";
            this.specificPointToolStripMenuItem7.Size = new System.Drawing.Size(146, 22);
            this.specificPointToolStripMenuItem7.Text = "Specific Point";
            this.specificPointToolStripMenuItem7.Click += new System.EventHandler(this.MouseActionSpecificPoint_Click);
            // 
            // wheelToolStripMenuItem
            // 
            this.wheelToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wheelUpToolStripMenuItem,
            this.wheelDownToolStripMenuItem});
            this.wheelToolStripMenuItem.Name = "wheelToolStripMenuItem";
            this.wheelToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.wheelToolStripMenuItem.Text = "Wheel";
            this.wheelToolStripMenuItem.Visible = false;
            // 
            // wheelUpToolStripMenuItem
            // 
            this.wheelUpToolStripMenuItem.Name = "wheelUpToolStripMenuItem";
            this.wheelUpToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.wheelUpToolStripMenuItem.Text = "Wheel Up";
            this.wheelUpToolStripMenuItem.Visible = false;
            // 
            // wheelDownToolStripMenuItem
            // 
            this.wheelDownToolStripMenuItem.Name = "wheelDownToolStripMenuItem";
            this.wheelDownToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.wheelDownToolStripMenuItem.Text = "Wheel Down";
            this.wheelDownToolStripMenuItem.Visible = false;
            // 
            // keyPressToolStripMenuItem
            // 
            this.keyPressToolStripMenuItem.Name = "keyPressToolStripMenuItem";
            this.keyPressToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.keyPressToolStripMenuItem.Text = "Key Press";
            this.keyPressToolStripMenuItem.Visible = false;
            // 
            // keyDownToolStripMenuItem
            // 
            this.keyDownToolStripMenuItem.Name = "keyDownToolStripMenuItem";
            this.keyDownToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.keyDownToolStripMenuItem.Text = "Key Down";
            this.keyDownToolStripMenuItem.Visible = false;
            // 
            // keyUpToolStripMenuItem
            // 
            this.keyUpToolStripMenuItem.Name = "keyUpToolStripMenuItem";
            this.keyUpToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.keyUpToolStripMenuItem.Text = "Key Up";
            this.keyUpToolStripMenuItem.Visible = false;
            // 
            // clickToolStripMenuItem
            // 
            this.clickToolStripMenuItem.Name = "clickToolStripMenuItem";
            this.clickToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.clickToolStripMenuItem.Text = "Click";
            // 
            // setTextToolStripMenuItem
            // 
            this.setTextToolStripMenuItem.Name = "setTextToolStripMenuItem";
            this.setTextToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.setTextToolStripMenuItem.Text = "SetText";
            // 
            // checkToolStripMenuItem
            // 
            this.checkToolStripMenuItem.Name = "checkToolStripMenuItem";
            this.checkToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.checkToolStripMenuItem.Text = "Check";
            // 
            // setDropDownToolStripMenuItem
            // 
            this.setDropDownToolStripMenuItem.Name = "setDropDownToolStripMenuItem";
            this.setDropDownToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.setDropDownToolStripMenuItem.Text = "Set Drop Down";
            // 
            // scrollIntoViewToolStripMenuItem
            // 
            this.scrollIntoViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.elementTopAtWindowTopToolStripMenuItem,
            this.elementBottomAtWindowBottomToolStripMenuItem});
            this.scrollIntoViewToolStripMenuItem.Name = "scrollIntoViewToolStripMenuItem";
            this.scrollIntoViewToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.scrollIntoViewToolStripMenuItem.Text = "Scroll Into View";
            // 
            // invokeEventToolStripMenuItem
            // 
            this.invokeEventToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.onBlurToolStripMenuItem,
            this.onChangeToolStripMenuItem,
            this.onClickToolStripMenuItem,
            this.onDblClickToolStripMenuItem,
            this.onFocusToolStripMenuItem,
            this.onKeyDownToolStripMenuItem,
            this.onKeyPressToolStripMenuItem,
            this.onKeyUpToolStripMenuItem,
            this.onLoadToolStripMenuItem,
            this.onMouseDownToolStripMenuItem,
            this.onMouseupToolStripMenuItem,
            this.onMouseOutToolStripMenuItem,
            this.onMouseOverToolStripMenuItem,
            this.onMouseUpToolStripMenuItem1,
            this.onResetToolStripMenuItem,
            this.onSubmitToolStripMenuItem,
            this.onSubmitToolStripMenuItem1,
            this.onUnloadToolStripMenuItem});
            this.invokeEventToolStripMenuItem.Name = "invokeEventToolStripMenuItem";
            this.invokeEventToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.invokeEventToolStripMenuItem.Text = "Invoke Event";
            // 
            // invokeScriptToolStripMenuItem
            // 
            this.invokeScriptToolStripMenuItem.Name = "invokeScriptToolStripMenuItem";
            this.invokeScriptToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.invokeScriptToolStripMenuItem.Text = "Invoke Script";
            this.invokeScriptToolStripMenuItem.Click += new System.EventHandler(this.InvokeScript_Click);
            // 
            // onBlurToolStripMenuItem
            // 
            this.onBlurToolStripMenuItem.Name = "onBlurToolStripMenuItem";
            this.onBlurToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onBlurToolStripMenuItem.Text = "OnBlur";
            this.onBlurToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onChangeToolStripMenuItem
            // 
            this.onChangeToolStripMenuItem.Name = "onChangeToolStripMenuItem";
            this.onChangeToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onChangeToolStripMenuItem.Text = "OnChange";
            this.onChangeToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onClickToolStripMenuItem
            // 
            this.onClickToolStripMenuItem.Name = "onClickToolStripMenuItem";
            this.onClickToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onClickToolStripMenuItem.Text = "OnClick";
            this.onClickToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onDblClickToolStripMenuItem
            // 
            this.onDblClickToolStripMenuItem.Name = "onDblClickToolStripMenuItem";
            this.onDblClickToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onDblClickToolStripMenuItem.Text = "OnDblClick";
            this.onDblClickToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onFocusToolStripMenuItem
            // 
            this.onFocusToolStripMenuItem.Name = "onFocusToolStripMenuItem";
            this.onFocusToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onFocusToolStripMenuItem.Text = "OnFocus";
            this.onFocusToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onKeyDownToolStripMenuItem
            // 
            this.onKeyDownToolStripMenuItem.Name = "onKeyDownToolStripMenuItem";
            this.onKeyDownToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onKeyDownToolStripMenuItem.Text = "OnKeyDown";
            this.onKeyDownToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onKeyPressToolStripMenuItem
            // 
            this.onKeyPressToolStripMenuItem.Name = "onKeyPressToolStripMenuItem";
            this.onKeyPressToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onKeyPressToolStripMenuItem.Text = "OnKeyPress";
            this.onKeyPressToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onKeyUpToolStripMenuItem
            // 
            this.onKeyUpToolStripMenuItem.Name = "onKeyUpToolStripMenuItem";
            this.onKeyUpToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onKeyUpToolStripMenuItem.Text = "OnKeyUp";
            this.onKeyUpToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onLoadToolStripMenuItem
            // 
            this.onLoadToolStripMenuItem.Name = "onLoadToolStripMenuItem";
            this.onLoadToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onLoadToolStripMenuItem.Text = "OnLoad";
            this.onLoadToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onMouseDownToolStripMenuItem
            // 
            this.onMouseDownToolStripMenuItem.Name = "onMouseDownToolStripMenuItem";
            this.onMouseDownToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onMouseDownToolStripMenuItem.Text = "OnMouseDown";
            this.onMouseDownToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onMouseupToolStripMenuItem
            // 
            this.onMouseupToolStripMenuItem.Name = "onMouseupToolStripMenuItem";
            this.onMouseupToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onMouseupToolStripMenuItem.Text = "OnMouseMove";
            this.onMouseupToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onMouseOutToolStripMenuItem
            // 
            this.onMouseOutToolStripMenuItem.Name = "onMouseOutToolStripMenuItem";
            this.onMouseOutToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onMouseOutToolStripMenuItem.Text = "OnMouseOut";
            this.onMouseOutToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onMouseOverToolStripMenuItem
            // 
            this.onMouseOverToolStripMenuItem.Name = "onMouseOverToolStripMenuItem";
            this.onMouseOverToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onMouseOverToolStripMenuItem.Text = "OnMouseOver";
            this.onMouseOverToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onMouseUpToolStripMenuItem1
            // 
            this.onMouseUpToolStripMenuItem1.Name = "onMouseUpToolStripMenuItem1";
            this.onMouseUpToolStripMenuItem1.Size = new System.Drawing.Size(157, 22);
            this.onMouseUpToolStripMenuItem1.Text = "OnMouseUp";
            this.onMouseUpToolStripMenuItem1.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onResetToolStripMenuItem
            // 
            this.onResetToolStripMenuItem.Name = "onResetToolStripMenuItem";
            this.onResetToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onResetToolStripMenuItem.Text = "OnReset";
            this.onResetToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onSubmitToolStripMenuItem
            // 
            this.onSubmitToolStripMenuItem.Name = "onSubmitToolStripMenuItem";
            this.onSubmitToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onSubmitToolStripMenuItem.Text = "OnSelect";
            this.onSubmitToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onSubmitToolStripMenuItem1
            // 
            this.onSubmitToolStripMenuItem1.Name = "onSubmitToolStripMenuItem1";
            this.onSubmitToolStripMenuItem1.Size = new System.Drawing.Size(157, 22);
            this.onSubmitToolStripMenuItem1.Text = "OnSubmit";
            this.onSubmitToolStripMenuItem1.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // onUnloadToolStripMenuItem
            // 
            this.onUnloadToolStripMenuItem.Name = "onUnloadToolStripMenuItem";
            this.onUnloadToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.onUnloadToolStripMenuItem.Text = "OnUnload";
            this.onUnloadToolStripMenuItem.Click += new System.EventHandler(this.InvokeEvent_Click);
            // 
            // elementTopAtWindowTopToolStripMenuItem
            // 
            this.elementTopAtWindowTopToolStripMenuItem.Name = "elementTopAtWindowTopToolStripMenuItem";
            this.elementTopAtWindowTopToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
            this.elementTopAtWindowTopToolStripMenuItem.Text = "Element Top at Window Top";
            this.elementTopAtWindowTopToolStripMenuItem.Click += new System.EventHandler(this.Scroll_Click);
            // 
            // elementBottomAtWindowBottomToolStripMenuItem
            // 
            this.elementBottomAtWindowBottomToolStripMenuItem.Name = "elementBottomAtWindowBottomToolStripMenuItem";
            this.elementBottomAtWindowBottomToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
            this.elementBottomAtWindowBottomToolStripMenuItem.Text = "Element Bottom at Window Bottom";
            this.elementBottomAtWindowBottomToolStripMenuItem.Click += new System.EventHandler(this.Scroll_ClickB);
            // 
            // verificationToolStripMenuItem
            // 
            this.verificationToolStripMenuItem.Name = "verificationToolStripMenuItem";
            this.verificationToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.verificationToolStripMenuItem.Image = Properties.Resources.Verification;
            this.verificationToolStripMenuItem.Text = "Verification";
            this.verificationToolStripMenuItem.Click += new System.EventHandler(this.Verification_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(193, 6);
            // 
            // locateInDomExplorerToolStripMenuItem
            // 
            this.locateInDomExplorerToolStripMenuItem.Name = "locateInDomExplorerToolStripMenuItem";
            this.locateInDomExplorerToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.locateInDomExplorerToolStripMenuItem.Text = "Locate in DOM Explorer";
            this.locateInDomExplorerToolStripMenuItem.Click += new System.EventHandler(this.LocateElement_Click);
            // 
            // addElementToProjectElementsMenuItem
            // 
            this.addElementToProjectElementsMenuItem.Name = "addElementToProjectElementsMenuItem";
            this.addElementToProjectElementsMenuItem.Size = new System.Drawing.Size(196, 22);
            this.addElementToProjectElementsMenuItem.Text = "Add to Project Elements";
            this.addElementToProjectElementsMenuItem.Click += new System.EventHandler(this.addElementToProjectElementsMenuItem_Click);
            // 
            // closeMenuToolStripMenuItem
            // 
            this.closeMenuToolStripMenuItem.Name = "closeMenuToolStripMenuItem";
            this.closeMenuToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.closeMenuToolStripMenuItem.Text = "Hide";
            this.closeMenuToolStripMenuItem.Click += new System.EventHandler(this.CloseMenu_Click);

            this._quickVerifications = new ToolStripMenuItem();
            this._quickVerifications.Name = "quickVerifications";
            this._quickVerifications.Size = new System.Drawing.Size(196, 22);
            this._quickVerifications.Text = "Quick Verifications";

            this._quickSyncs = new ToolStripMenuItem();
            this._quickSyncs.Name = "quickWaits";
            this._quickSyncs.Size = new System.Drawing.Size(196, 22);
            this._quickSyncs.Text = "Quick Waits";

            this._quickTasksHeaderLabel = new ToolStripMenuItem();
            this.separator = new ToolStripSeparator();
            
            this.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[] { this.desktopActionsToolStripMenuItem,
            this.invokeEventToolStripMenuItem,
            this.verificationToolStripMenuItem,
            this.toolStripSeparator1, 
            this.locateInDomExplorerToolStripMenuItem,
            this.addElementToProjectElementsMenuItem, new ToolStripSeparator(), 
            this.closeMenuToolStripMenuItem 

            });
        }
        
        List<QuickTaskMenuItem> GetVerificationsQuickTasks(TranslatorMatch match )
        {
            List<QuickTaskMenuItem> menuList = new List<QuickTaskMenuItem>();
            if (match.Translator.HasVerificationProvider == true)
            {
                menuList.AddRange(GetQuickTaskMenuItemFromTypes(match.Translator.VerificationProvider.GetVerifications(),
                    match.LocatorElement));
            }
            if (match.Group.HasVerificationProvider == true)
            {
                menuList.AddRange(GetQuickTaskMenuItemFromTypes(match.Group.VerificationProvider.GetVerifications(),
                    match.LocatorElement));
            }
            return menuList;
        }

        QuickTaskMenuItem[] GetQuickTaskMenuItemFromTypes(Type[] types, Element element)
        {
            List<QuickTaskMenuItem> list = new List<QuickTaskMenuItem>();

            foreach(Type t in types)
            {
                try
                {
                    AutomationDescriptor des = (AutomationDescriptor)Activator.CreateInstance(t);
                    if (des.HasQuickTasks == true)
                    {
                        foreach (IQuickTask task in des.QuickTasks.GetQuickTasks())
                        {
                            if (task.Initialize(element))
                            {
                                QuickTaskMenuItem item = new QuickTaskMenuItem(task);
                                item.Click += new EventHandler(QuickTask_Click);
                                list.Add(item);
                                _cleanupList.Add(item);
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    Utils.LogError(ComponentType.QuickTasks, "GetQuickTaskMenuItemFromTypes",
                        string.Format("Descriptor type '{0}', Element '{1}', Exception: {2}", t.ToString(), element.ToString(), ex.ToString()));
                }
            }

            return list.ToArray();
        }

        public void ShowMenu(Element element, System.Drawing.Point location)
        {
            if (element != null)
            {
                _currentElement = element;
                this.Show(location);
            }
            else
            {
                Utils.LogError(ComponentType.QuickTasks, "ShowMenu", "Element passed in is null. Context menu will not show!");
            }
        }
        #endregion
        void SurfaceContextMenu_Opening(object sender, CancelEventArgs e)
        {
            _cleanupList.Clear();
            _quickVerifications.DropDownItems.Clear();
            _quickSyncs.DropDownItems.Clear();

            _quickTasksHeaderLabel.Text = "Building QuickTasks...";
            _quickVerifications.Visible = false;
            _quickSyncs.Visible = false;
            _verificationQTIcon = null;

            this.Items.Insert(3, separator);
            this.Items.Insert(4,_quickTasksHeaderLabel );
            if (!_quickTasksbgBuilder.IsBusy)
            {
                _quickTasksbgBuilder.RunWorkerAsync();
            }
        }

        void SurfaceContextMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            try
            {
                if (_currentTranslatorMatch != null)
                {
                    _currentTranslatorMatch.Translator.OnAfterContextMenuHide(_currentTranslatorMatch.LocatorElement, _currentTranslatorMatch.TargetElement);
                    
                }
                ((this._recordingManager as RecordingSurfaceManager)).OverlayDrawSurface.ClearFreezeMode();
            }
            catch { }
        }

        BackgroundWorker _quickTasksbgBuilder;
        private List<QuickTaskMenuItem> _currentVerifications;
        private List<QuickTaskMenuItem> _currentSyncs;
        private System.Drawing.Image _verificationQTIcon;

        void _quickTasksbgBuilder_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _currentSyncs.Clear();
                _currentVerifications.Clear();
                _currentElement.Refresh(true);
                _currentTranslatorMatch =
                _translationManager.MatchTranslator(_currentElement, TranslatorSupportTypes.Verification);

                if (_currentTranslatorMatch != null && _currentTranslatorMatch.LocatorElement != null)
                {
                    try
                    {
                        _currentTranslatorMatch.Translator.OnBeforeContextMenuShow(_currentTranslatorMatch.LocatorElement, _currentTranslatorMatch.TargetElement);
                    }
                    catch { }

                    List<QuickTaskMenuItem> verificationItems = this.GetVerificationsQuickTasks(_currentTranslatorMatch);

                    foreach (QuickTaskMenuItem item in verificationItems)
                    {
                        if (item.Task.Role == QuickTaskRole.WaitAndVerification)
                        {
                            _currentVerifications.Add(item);

                            item.AssignedRole = VerificationDescriptorRole.Verification;

                            QuickTaskMenuItem buttonItem = item.Clone();
                            buttonItem.Click += new EventHandler(QuickTask_Click);
                            buttonItem.AssignedRole = VerificationDescriptorRole.Wait;
                            _currentSyncs.Add(buttonItem);
                        }
                        else if (item.Task.Role == QuickTaskRole.VerificationOnly)
                        {
                            item.AssignedRole = VerificationDescriptorRole.Verification;
                            _currentVerifications.Add(item);
                        }
                        else
                        {
                            item.AssignedRole = VerificationDescriptorRole.Wait;
                            _currentSyncs.Add(item);
                        }
                    }
                    _verificationQTIcon = _currentTranslatorMatch.Group.IdentifyIcon;
                    

                }
                else
                {
                    Utils.LogError(ComponentType.QuickTasks, "_quickTasksbgBuilder_DoWork","TranslatorMatch was null for element : " + _currentElement.ToString());
                }

            }
            catch (Exception ex)
            {
                Utils.LogError(ComponentType.QuickTasks, "_quickTasksbgBuilder_DoWork", ex.ToString());
            }
        }

        void _quickTasksbgBuilder_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            this.SuspendLayout();


            if (_currentVerifications.Count > 0 || _currentSyncs.Count > 0)
            {
                int indexCounter = 5;
                _quickTasksHeaderLabel.Text = "Quick Tasks:";
                _quickTasksHeaderLabel.Image = _verificationQTIcon;
                _quickTasksHeaderLabel.ImageAlign = ContentAlignment.MiddleCenter;
                _quickTasksHeaderLabel.ImageScaling = ToolStripItemImageScaling.None;
                if (_currentVerifications.Count > 0)
                {
                    _quickVerifications.Visible = true;
                    foreach (QuickTaskMenuItem item in _currentVerifications)
                    {
                        _quickVerifications.DropDownItems.Add(item);
                    }

                    this.Items.Insert(5, _quickVerifications);
                    indexCounter++;
                }

                if (_currentSyncs.Count > 0)
                {
                    _quickSyncs.Visible = true;
                    foreach (QuickTaskMenuItem item in _currentSyncs)
                    {
                        _quickSyncs.DropDownItems.Add(item);
                    }

                    this.Items.Insert(indexCounter, _quickSyncs);
                }


            }
            else
            {
                this.Items.Remove(separator);
                this.Items.Remove(_quickTasksHeaderLabel);
                this.Items.Remove(_quickVerifications);
                this.Items.Remove(_quickSyncs);

            }

            this.ResumeLayout(true);
        }

        
    }
}


#pragma warning restore 1591
