namespace PuppeteerSharp.Transport
{
    using System;
    using System.Net.WebSockets;

    /// <summary>
    /// Delegate for creating the transport explicitly.
    /// </summary>
    /// <param name="url">The browser's websocket endpoint.</param>
    /// <param name="options">The transport options.</param>
    /// <param name="cancellationToken">The token to stop the transport creation.</param>
    /// <returns>The task with the created transport.</returns>
    public delegate System.Threading.Tasks.Task<IConnectionTransport> TransportFactory(Uri url, IConnectionOptions options, System.Threading.CancellationToken cancellationToken);

    /// <summary>
    /// Delegate for creating the <see cref="WebSocket"/> used by default.
    /// </summary>
    /// <param name="url">The browser's websocket endpoint.</param>
    /// <param name="options">The transport options.</param>
    /// <param name="cancellationToken">The token to stop the transport creation.</param>
    /// <returns>The task with the created websocket.</returns>
    public delegate System.Threading.Tasks.Task<WebSocket> WebSocketFactory(Uri url, IConnectionOptions options, System.Threading.CancellationToken cancellationToken);

    /// <summary>
    /// Task scheduler delegate. Used to customize how tasks are managed.
    /// </summary>
    /// <param name="taskFactory">The delegate to start creating the task.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public delegate void TransportTaskScheduler(Func<System.Threading.CancellationToken, System.Threading.Tasks.Task> taskFactory, System.Threading.CancellationToken cancellationToken);
}
