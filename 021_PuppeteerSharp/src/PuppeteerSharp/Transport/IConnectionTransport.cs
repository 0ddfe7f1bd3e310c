namespace PuppeteerSharp.Transport
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// The base interface for transports.
    /// </summary>
    public interface IConnectionTransport : IDisposable
    {
        /// <summary>
        /// Gets a value indicating whether the connection to the browser is closed or still open.
        /// </summary>
        bool IsClosed { get; }

        /// <summary>
        /// Stops the communication with the browser.
        /// </summary>
        void StopReading();

        /// <summary>
        /// Sends the message to the browser.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>Task.</returns>
        Task SendAsync(string message);

        /// <summary>
        /// Occurs when the connection is closed.
        /// </summary>
        event EventHandler<TransportClosedEventArgs> Closed;

        /// <summary>
        /// Occurs when a message is received.
        /// </summary>
        event EventHandler<MessageReceivedEventArgs> MessageReceived;
    }
}
