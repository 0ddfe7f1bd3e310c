/*
 * Turns pipe commands into byte arrays and back with BinaryFormatter, so a command can cross a
 * named pipe as bytes. The bytes from ToBinary are what FromBinary expects.
 */
using System;
using System.Linq;

namespace ArtOfTest.WebAii.Messaging.Process
{
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    /// <summary>
    /// Base class for all PipeCommands. All derived classes should have the serializable
    /// attribute so they can be serializable for transfer.
    /// </summary>
    [global::System.Serializable]
    public abstract class PipeCommand
    {
        /// <summary>
        /// Converts the command to binary to allow it to be transfered over a NamedPipe
        /// </summary>
        public byte[] ToBinary()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The runtime type is serialized, so derived fields are included and every object
                // in the graph must be serializable.
                bf.Serialize(ms, this);
                // ToArray copies only the bytes written, not the stream's whole buffer.
                return ms.ToArray();
            }

        }

        /// <summary>
        /// The cast throws InvalidCastException if the stored object is not a T.
        /// </summary>
        public static T FromBinary<T>(byte[] bytes) where T : PipeCommand
        {
            using(MemoryStream ms = new MemoryStream(bytes))
            {
                BinaryFormatter bf = new BinaryFormatter();
                return (T)bf.Deserialize(ms);
            }
        }
    }
}
