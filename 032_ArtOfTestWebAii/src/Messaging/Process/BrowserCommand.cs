/*
 * Message types for the process pipe to a browser client. BrowserCommand, a PipeCommand, bundles a
 * command kind with an information or action subtype, a Data string, an optional ElementIdMessage
 * target, frame selectors, and result fields (Response, InError, FramesInfo, Cookies), so one
 * object holds a request and its outcome together. Each class is both [Serializable], for the
 * BinaryFormatter round trip in PipeCommand.ToBinary and FromBinary, and a [DataContract], where
 * only [DataMember] properties travel. BrowserRemotedSettings holds two feature switches, and
 * ElementIdMessage names an element by tag and occurrence index, or by XamlElementName.
 */
using System;
using System.Text;
using System.Net;

using ArtOfTest.WebAii.Core;


using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ArtOfTest.WebAii.Messaging.Process
{
    #region Commands
  
    #region Browser Commands
    [Serializable]
    [DataContract]
    public class BrowserCommand : PipeCommand
    {
        #region Constructors
        /// <summary>
        /// Leaves every field at its initializer: empty strings, no target, TargetFrameIndex -1,
        /// and the three kind enums at 0, which is NotSet in each.
        /// </summary>
        public BrowserCommand()
        {
        }

        /// <summary>
        /// Sets the kind, both subtypes and the payload and target; frame, dialog, client and
        /// result fields keep their initializer defaults. Both subtypes are stored as given,
        /// whatever the CommandType.
        /// </summary>
        public BrowserCommand(
            BrowserCommandType type, 
            BrowserInformationType information, 
            BrowserActionType action, 
            string data, 
            ElementIdMessage target)
        {
            _type = type;
            _infoType = information;
            _actionType = action;
            _data = data;
            _target = target;
        } 
        #endregion

        #region Properties
        [DataMember]
        public bool IsDialog 
        { 
            get
            {
                return _ieDialog;
            }
            set
            {
                _ieDialog = value;
            }
        }

        /// <summary>
        /// Holds -1 after either constructor; TargetFrameId starts null.
        /// </summary>
        [DataMember]
        public int TargetFrameIndex 
        { 
            get
            {
                return _targetFrameIndex;
            }
            set
            {
                _targetFrameIndex = value;
            }
        }

        [DataMember]
        public string TargetFrameId
        { 
            get
            {
                return _targetFrameId;
            }
            set
            {
                _targetFrameId = value;
            }
        }

        [DataMember]
        public bool HasFrames
        { 
            get
            {
                return _hasFrames;
            }
            set
            {
                _hasFrames = value;
            }
        }

        [DataMember]
        public BrowserCommandType CommandType
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        [DataMember]
        public BrowserInformationType InformationType
        {
            get
            {
                return _infoType;
            }
            set
            {
                _infoType = value;
            }
        }

        [DataMember]
        public BrowserActionType ActionType
        {
            get
            {
                return _actionType;
            }
            set
            {
                _actionType = value;
            }
        }

        [DataMember]
        public string Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        /// <summary>
        /// No [DataMember], so a data-contract serializer never writes it; the bytes travel only
        /// through the BinaryFormatter path in PipeCommand.ToBinary, which writes every field of a
        /// [Serializable] type.
        /// </summary>
        public byte[] Blob
        {
            get
            {
                return _blob;
            }
            set
            {
                _blob = value;
            }
        }

        [DataMember]
        public string Response
        {
            get
            {
                return _response;
            }
            set
            {
                _response = value;
            }
        }

        [DataMember]
        public ElementIdMessage Target
        {
            get
            {
                return _target;
            }
            set
            {
                _target = value;
            }
        }

        [DataMember]
        public string FramesInfo
        {
            get
            {
                return _framesInfo;
            }
            set
            {
                _framesInfo = value;
            }
        }

        [DataMember]
        public bool InError
        {
            get
            {
                return _inError;
            }
            set
            {
                _inError = value;
            }
        }

        /// <summary>
        /// Starts empty, while RequestId starts null.
        /// </summary>
        [DataMember]
        public string ClientId
        {
            get
            {
                return _clientId;
            }
            set
            {
                _clientId = value;
            }
        }

        [DataMember]
        public string RequestId
        {
            get
            {
                return _requestId;
            }
            set
            {
                _requestId = value;
            }
        }

        /// <summary>
        /// Null unless a caller assigns a collection.
        /// </summary>
        [DataMember]
        public CookieCollection Cookies
        {
            get
            {
                return _cookies;
            }
            set
            {
                _cookies = value;
            }
        }
        #endregion //Properties

        #region Privates
        /// <summary>
        /// Never initialized here, so these start at 0, which is NotSet in BrowserCommandType,
        /// BrowserInformationType and BrowserActionType.
        /// </summary>
        BrowserCommandType _type;
        BrowserInformationType _infoType;
        BrowserActionType _actionType;

        /// <summary>
        /// These initializers run only when a constructor runs; a data-contract serializer creates
        /// the object without one, so a member missing from the payload comes back null, false or 0
        /// rather than String.Empty or -1.
        /// </summary>
        string _response = String.Empty;
        string _data = String.Empty;
        string _clientId = String.Empty;
        ElementIdMessage _target = null;
        bool _inError = false;
        string _framesInfo = String.Empty;
        bool _hasFrames = false;
        string _targetFrameId = null;
        int _targetFrameIndex = -1;
        bool _ieDialog = false;
        byte[] _blob = null;
        string _requestId = null;
        CookieCollection _cookies = null;
        #endregion

        #region Overrides
        /// <summary>
        /// Builds one diagnostic line from most fields; IsDialog, TargetFrameId, RequestId, Blob
        /// and Cookies do not appear. A null Target prints as null, while a null Data, ClientId or
        /// Response prints as empty because String.Format renders null arguments that way. An enum
        /// value that shares its number with an alias, such as Action and Page, may print under
        /// either name. With Data "x", no target and default fields the tail reads
        /// Target:'null',Data:'x',ClientId:'',HasFrames:'False',FramesInfo:'',TargetFrameIndex:'-1',InError:'False',Response:'').
        /// </summary>
        public override string ToString()
        {
            StringBuilder retVal = new StringBuilder();
            retVal.Append("BrowserCommand (");
            retVal.Append(String.Format("Type:'{0}',", _type.ToString()));
            retVal.Append(String.Format("Info:'{0}',", _infoType.ToString()));
            retVal.Append(String.Format("Action:'{0}',", _actionType.ToString()));
            retVal.Append(String.Format("Target:'{0}',", (_target == null) ? "null" : _target.ToString()));
            retVal.Append(String.Format("Data:'{0}',", _data));
            retVal.Append(String.Format("ClientId:'{0}',", _clientId));
            retVal.Append(String.Format("HasFrames:'{0}',", _hasFrames.ToString()));
            retVal.Append(String.Format("FramesInfo:'{0}',", _framesInfo));
            retVal.Append(String.Format("TargetFrameIndex:'{0}',", _targetFrameIndex.ToString()));
            retVal.Append(String.Format("InError:'{0}',", _inError.ToString()));
            retVal.Append(String.Format("Response:'{0}')", _response));

            return retVal.ToString();
        }
        #endregion

    }

    /// <summary>
    /// Two data-contract feature switches, both false until set.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BrowserRemotedSettings
    {
        private bool _silverlight;
        private bool _scriptLogging;

        [DataMember]
        public bool EnableSilverlight
        {
            get { return _silverlight; }
            set { _silverlight = value; }
        }

        [DataMember]
        public bool EnableScriptLogging
        {
            get { return _scriptLogging; }
            set { _scriptLogging = value; }
        }
    }
    #endregion //Browser Commands

    /// <summary>
    /// Names an element by TagName plus OccurrenceIndex, and carries XamlElementName as a separate
    /// name; after either constructor an unset index is -1 and unset names are empty.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ElementIdMessage
    {
        #region Constructors
        public ElementIdMessage()
        {
        }

        /// <summary>
        /// Fills only tag and occurrence; XamlElementName stays empty.
        /// </summary>
        public ElementIdMessage(string tagName, int occurrenceIndex)
        {
            _tagName = tagName;
            _occurrence = occurrenceIndex;
        }

        /// <summary>
        /// Content control name.
        /// </summary>
        [DataMember]
        public string XamlElementName
        {
            get
            {
                return _xamlElementName;
            }
            set
            {
                _xamlElementName = value;
            }
        }

        /// <summary>
        /// Tag Name
        /// </summary>
        [DataMember]
        public string TagName
        {
            get
            {
                return _tagName;
            }
            set
            {
                _tagName = value;
            }
        }

        [DataMember]
        public int OccurrenceIndex
        {
            get
            {
                return _occurrence;
            }
            set
            {
                _occurrence = value;
            }
        }

        #endregion //Constructors

        #region Privates
        string _tagName = string.Empty;
        int _occurrence = -1;
        string _xamlElementName = string.Empty;
        #endregion

        #region Overrides
        /// <summary>
        /// Reports only tag and index, leaving XamlElementName out; new ElementIdMessage("div", 2)
        /// gives ElementId (tagName: 'div',occurrenceIndex: '2'), and the parameterless constructor
        /// gives tagName '' and index '-1'.
        /// </summary>
        public override string ToString()
        {
            return String.Format(
                "ElementId (tagName: '{0}',occurrenceIndex: '{1}')",
                _tagName,
                _occurrence.ToString()
                );
        }
        #endregion
    }
    #endregion //Commands
}
