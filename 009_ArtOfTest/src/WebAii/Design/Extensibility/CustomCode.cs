using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.Design.Translation;
using System.Drawing;
using System.CodeDom;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Available translator support types.
    /// </summary>
    public enum TranslatorSupportTypes
    {
        /// <summary>
        /// DESCRIPTION: Translator provides Highlight capabilities.
        /// USAGE: By default all translators return theirselves in the highlight mode.
        /// This option can be used to prevent the TranslatorControlLocator from returning theirselves as the "Translator" in the highlight mode. Instead if the deeper stack contains other Translators then they will be returned.
        /// </summary>
        Highlight = 0x0,

        /// <summary>
        /// DESCRIPTION: Translator provides Verification capabilities.
        /// USAGE: Set this flag in the ConfiguratorControlLocator constructor, if the Configurator supports the Verification methods.
        /// </summary>
        Verification = 0x2,

        /// <summary>
        /// DESCRIPTION: Translator provides Action capabilities.
        /// USAGE: Set this flag in the ConfiguratorControlLocator constructor, if the Translator provides means of translating user recorded Action steps (e.g. Click, Setting text, etc...).
        /// </summary>
        Action = 0x4,

    }

    /// <summary>
    /// This interface is used to extend web Translators and provide a conversion between the currently used proprietary Translators and the new type of extensible translators.
    /// </summary>
	public interface IControlLocator : IInterfaceInterrogator
	{
        /// <summary>
        /// Indicates whether this locator should be used or not.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Returns a list of Element.Find arguments that the locator returns when identifying a complex control.
        /// </summary>
        ArtOfTest.WebAii.ObjectModel.FindParam[] Locators { get; }

        /// <summary>
        /// Defines a friendly name for the locator to be used in the UI as needed.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Can a container use this translator when identifying. E.g. A Menu translator can identify menus as containers. A Dialog translator can identify dialogs as containers.
        /// </summary>
        bool IdentifyAsContainer { get; }

        /// <summary>
        /// Defines if this translator should be only used in Desktop recording even if used in the browser.
        /// </summary>
        bool UseDesktopActionsOnly { get; set; }

        /// <summary>
        /// Optionally provides an Icon for identification.
        /// </summary>
        Image IdentifyIcon { get; }

        /// <summary>
        /// Returns a color to match the icon background.
        /// </summary>
        Color IdentifyColor { get; }

        /// <summary>
        /// Defines a custom parent type for this translator containing / owning this translator. If the parent locator is found then this locator is used.
        /// </summary>
        Type[] ParentLocators { get; }

        /// <summary>
        /// Returns the control type for this locators. For example. If this locator translates a sip.Dialog return "typeof(sip.Dialog)"
        /// </summary>
        Type ControlType { get; }

        /// <summary>
        /// This method is called before Context Menu is displayed
        /// </summary>
        /// <param name="locatorElement">Locator element to be used in creating descriptor</param>
        /// <param name="targetElement">Target element to be used in creating descriptor</param>
        void OnBeforeContextMenuShow(ArtOfTest.WebAii.ObjectModel.Element locatorElement, ArtOfTest.WebAii.ObjectModel.Element targetElement);

        /// <summary>
        /// This method is called after context menu is hidden
        /// </summary>
        void OnAfterContextMenuHide(Element locatorElement, Element targetElement);
	}

    /// <summary>
    /// Allows a locator to be asked which providers and translators it offers.
    /// </summary>
    public interface IInterfaceInterrogator
    {
        /// <summary>
        /// Returns the UI cue provider of this locator.
        /// </summary>
        IUICueProvider UICueProvider { get; }

        /// <summary>
        /// Returns the verification provider of this locator.
        /// </summary>
        IVerificationProvider VerificationProvider { get; }

        /// <summary>
        /// Returns the action translator of this locator.
        /// </summary>
        IActionTranslator ActionTranslator { get; }

        /// <summary>
        /// Returns the mask of supported capabilities.
        /// </summary>
        int MatchMask { get; }

        /// <summary>
        /// True when an action translator is available.
        /// </summary>
        bool HasActionTranslator { get; }

        /// <summary>
        /// True when a UI cue provider is available.
        /// </summary>
        bool HasUICueProvider { get; }

        /// <summary>
        /// True when a verification provider is available.
        /// </summary>
        bool HasVerificationProvider { get; }
    }

    /// <summary>
    /// Translates captured commands into recorded action descriptors.
    /// </summary>
    public interface IActionTranslator
    {
        /// <summary>
        /// Translates a captured command. Returns true when a descriptor was recorded.
        /// </summary>
        bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor);
    }

    /// <summary>
    /// Provides a wait against the active browser.
    /// </summary>
    public interface ISync
    {
        /// <summary>
        /// Waits using the active browser.
        /// </summary>
        void Wait(Browser activeBrowser);
    }

    /// <summary>
    /// Draws UI cues for captured commands.
    /// </summary>
    public interface IUICueProvider
    {
        /// <summary>
        /// Draws the cue for the command.
        /// </summary>
        void DrawCue(CapturedCommand command);
    }

    /// <summary>
    /// Provides the verification types offered by a locator.
    /// </summary>
    public interface IVerificationProvider
    {
        /// <summary>
        /// Returns the verification types.
        /// </summary>
        Type[] GetVerifications();
    }
}
