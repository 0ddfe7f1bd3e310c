/*
 * Declares a processor that accepts messages derived from AsyncSerialQueueProcessor.MessageBase.
 */
namespace Telerik.TestingFramework.Threading
{
	public interface IAsyncSerialQueueProcessor
	{
		bool PostMessage(AsyncSerialQueueProcessor.MessageBase newMessage);
	}
}
