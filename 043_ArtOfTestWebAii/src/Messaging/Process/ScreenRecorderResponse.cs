/*
 * Serializable data-contract message derived from PipeCommand that carries an error code and
 * message plus a recording's path, codec and size.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Messaging.Process
{

    [DataContract]
	[Serializable]
	internal class ScreenRecorderResponse : PipeCommand 
	{

       	#region Properties

		[DataMember]
		public int Error { get; set; }

		[DataMember]
		public string Message { get; set; }

		[DataMember]
		public string RecordingPath { get; set; }

        [DataMember]
        public string RecordingCodec { get; set; }

        [DataMember]
        public long RecordingSize { get; set; }
		#endregion
	}
}
