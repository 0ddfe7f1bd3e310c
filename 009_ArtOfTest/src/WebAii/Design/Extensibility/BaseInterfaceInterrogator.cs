using System.Windows.Forms;
using System.Windows;

using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.Extensibility
{
	/// <summary>
	/// Works out once, in the constructor, which provider interfaces the concrete subclass
	/// implements. The results do not change afterwards.
	/// </summary>
	public abstract class BaseInterfaceInterrogator : IInterfaceInterrogator
	{

        private bool _hasUICueProvider;
        private bool _hasVerificationProvider;
        private bool _hasActionTranslator;

        private IUICueProvider _uiCueProvider;
        private IVerificationProvider _verificationProvider;
        private IActionTranslator _actionTranslator;

        /// <summary>
        /// Bit flags: 2 marks a verification provider and 4 an action translator. A class
        /// implementing both gets 6.
        /// </summary>
        private int _matchMask;

        public BaseInterfaceInterrogator()
        {
            // Runs from the base constructor, but the "as" casts test the runtime type, so
            // interfaces implemented by the subclass are found.
            Interrogator();
        }

        private void Interrogator()
        {
            _matchMask = 0;
            _uiCueProvider = this as IUICueProvider;
            _verificationProvider = this as IVerificationProvider;
            _actionTranslator = this as IActionTranslator;

            if (_uiCueProvider != null)
            {
                _hasUICueProvider = true;
            }
            if (_verificationProvider != null)
            {
                _matchMask |= 2;
                _hasVerificationProvider = true;
            }
            if (_actionTranslator != null)
            {
                _matchMask |= 4;
                _hasActionTranslator = true;
            }
        }

        /// <summary>
        /// Gets the match mask to indicate which provider to true
        /// </summary>
        public int MatchMask
        {
            get { return _matchMask; }
        }

        /// <summary>
        /// Gets the IActionTranslator
        /// </summary>
        public IActionTranslator ActionTranslator
        {
            // Null if this is not an IActionTranslator.
            get { return _actionTranslator; }
        }

        /// <summary>
        /// Gets the IUICue Provider. Null if this is not
        /// a UI Cue provider.
        /// </summary>
        public IUICueProvider UICueProvider
        {
            get { return _uiCueProvider; }
        }

        /// <summary>
        /// Gets the IVerification Provider. Null if this is not
        /// a Verification provider.
        /// </summary>
        public IVerificationProvider VerificationProvider
        {
            get { return _verificationProvider; }
        }

        /// <summary>
        /// Gets a bool to indicate whether this is an  IActionTranslator
        /// </summary>
        public bool HasActionTranslator
        {
            get { return _hasActionTranslator; }
        }

        /// <summary>
        /// Gets a bool to indicate whether this is an IUICueProvider
        /// </summary>
        public bool HasUICueProvider
        {
            get { return _hasUICueProvider; }
        }

        /// <summary>
        /// Gets a bool to indicate whether this is an IVerificationProvider
        /// </summary>
        public bool HasVerificationProvider
        {
            get { return _hasVerificationProvider; }
        }


	}
}
