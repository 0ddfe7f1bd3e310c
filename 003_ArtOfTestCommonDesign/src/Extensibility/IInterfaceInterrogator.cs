using System;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Implemented by the UIProvider which requests the appropriate providers/translators
    /// </summary>
    public interface IInterfaceInterrogator
    {
        /// <summary>
        /// This is called by the core application when it needs the IUICueProvider for a particular application type.
        /// </summary>
        /// <remarks>
        /// To allow the the UIProvider to use its 'stock' IUICueProvider if needed.
        /// </remarks>
        IUICueProvider UICueProvider { get; }
        /// <summary>
        /// Return null if there is no verification to override the default.
        /// </summary>
        /// <remarks>
        /// To allow the the UIProvider to use its 'stock' IVerificationProvider if needed.
        /// </remarks>
        IVerificationProvider VerificationProvider { get; }
        /// <summary>
        /// This is called by the core application when it needs an action translator for a particular application type.
        /// </summary>
        /// <remarks>
        /// To allow the the UIProvider to use its 'stock' IActionTranslator if needed.
        /// </remarks>
        IActionTranslator ActionTranslator { get; }
        /// <summary>
        /// Gets the match mask this UI Provider cares about(used for actions and verifications)
        /// </summary>
        int MatchMask { get; }
        /// <summary>
        /// Gets a value indicating whether this UI Provider has an action translator.
        /// </summary>
        bool HasActionTranslator { get; }
        /// <summary>
        /// Gets a value indicating whether this UI Provider has an UI Cue Provider Translator(Highlighter).
        /// </summary>
        bool HasUICueProvider { get; }
        /// <summary>
        /// Gets a value indicating whether this UI Provider has a Verification Translator.
        /// </summary>
        bool HasVerificationProvider { get; }

    }
    /// <summary>
    /// This is enumeration is used by the UIProvider to indicate (during instantiation) what translators it is supporting
    /// </summary>
    public enum TranslatorSupportTypes
    {
        /// <summary>
        /// Read Description of <see cref="IUICueProvider"/> for more information.
        /// </summary>
        Highlight = 0,
        /// <summary>
        /// Read Description of <see cref="IVerificationProvider"/> for more information.
        /// </summary>
        Verification = 2,
        /// <summary>
        /// Read Description of <see cref="IActionTranslator"/> for more information.
        /// </summary>
        Action = 4
    }
}
