using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using CD = System.CodeDom;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// The audio player's control action (HtmlAudioTranslator's): plays or pauses the audio. Declared nowhere;
    /// written from its translator and the player's members (HtmlAudio.Play, Pause), which its paused
    /// verification checks.
    /// </summary>
    [Serializable]
    [DataContract( Namespace = "http://designschemas.example/schemas/WebAiiDesignCanvas/1.0.0" )]
    [SupportsImageCapture( true )]
    internal class AudioControlActionDescriptor : HtmlActionDescriptor
    {
        private bool _play = true;

        /// <summary>
        /// Constructor required for serialization
        /// </summary>
        public AudioControlActionDescriptor()
        {
        }

        public AudioControlActionDescriptor( Element audioElement, bool play )
            : base( audioElement )
        {
            _play = play;
        }

        /// <summary>
        /// True plays the audio, false pauses it.
        /// </summary>
        [Description( "Play (true) or pause (false) the audio" )]
        [System.ComponentModel.Category( "Behavior" )]
        [DataMember( Name = "Play" )]
        public bool Play
        {
            get { return _play; }
            set
            {
                _play = value;
                OnPropertyChanged( "Play" );
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                return string.Format( "{0} audio '{1}'", _play ? "Play" : "Pause", PrimaryTarget.FindExpressionInfo.FriendlyName );
            }
        }

        public override void Execute( Browser browser )
        {
            HtmlAudio audio = ( (Element)Targets[PrimaryTargetKey] ).As<HtmlAudio>();
            if( _play )
                audio.Play();
            else
                audio.Pause();
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add( new CD.CodeCommentStatement( CustomOrFriendlyDescription ) );
            TestMethod.Statements.Add( new CD.CodeMethodInvokeExpression( CreateElementReference( PrimaryTargetKey ), _play ? "Play" : "Pause" ) );
        }
    }
}
