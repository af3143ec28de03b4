/*
 * Runs queued asynchronous work items in the background, one after another, for as long as the
 * host keeps running. Callers add delegates through BackgroundTaskQueue, which pairs a thread-safe
 * queue with a semaphore whose count follows the number of waiting items. QueuedHostedService
 * waits on that semaphore, takes the next delegate and awaits it with the host's stopping token
 * before taking the next one.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.Services
{
    public class BackgroundTaskQueue : IBackgroundTaskQueue
    {
        public void QueueBackgroundWorkItem(Func<CancellationToken, Task> workItem)
        {
            if (workItem == null)
            {
                throw new ArgumentNullException(nameof(workItem));
            }

            _workItems.Enqueue(workItem);
            // Release comes after Enqueue, so a consumer woken by the semaphore finds the item
            // already in the queue.
            _signal.Release();
        }

        public async Task<Func<CancellationToken, Task>> DequeueAsync(
            CancellationToken cancellationToken)
        {
            // If the token is cancelled during the wait, WaitAsync throws
            // OperationCanceledException and nothing is dequeued.
            await _signal.WaitAsync(cancellationToken);
            _workItems.TryDequeue(out var workItem);

            return workItem;
        }

        public bool IsEmpty => _workItems.IsEmpty;

        private readonly ConcurrentQueue<Func<CancellationToken, Task>> _workItems =
            new ConcurrentQueue<Func<CancellationToken, Task>>();
        private readonly SemaphoreSlim _signal = new SemaphoreSlim(0);
    }

    public class QueuedHostedService : BackgroundService
    {
        private readonly ILogger _logger;

        public QueuedHostedService(IBackgroundTaskQueue taskQueue, ILoggerFactory loggerFactory)
        {
            TaskQueue = taskQueue;
            _logger = loggerFactory.CreateLogger<QueuedHostedService>();
        }

        public IBackgroundTaskQueue TaskQueue { get; }

        protected override async Task ExecuteAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation($"Queued Hosted Service is starting.");

            while (!cancellationToken.IsCancellationRequested)
            {
                // If the host stops during this wait, the exception leaves ExecuteAsync, so the
                // stopping message is logged only when cancellation is seen between items.
                var workItem = await TaskQueue.DequeueAsync(cancellationToken);
                try
                {
                    await workItem(cancellationToken);
                }
                catch (Exception ex)
                {
                    // Every exception from a work item is logged and then swallowed, including a
                    // cancellation thrown by the item itself, so one failure does not stop the
                    // loop.
                    _logger.LogError(ex, $"Error occurred executing {nameof(workItem)}.");
                }
            }

            _logger.LogInformation($"Queued Hosted Service is stopping.");
        }
    }
}
