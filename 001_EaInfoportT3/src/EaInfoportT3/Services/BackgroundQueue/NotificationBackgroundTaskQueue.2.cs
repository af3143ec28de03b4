/*
 * A bounded queue of work items, each taking a cancellation token, built on a channel. Producers
 * add delegates and a consumer takes them out one at a time.
 */
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.BackgroundQueue
{
    public class NotificationBackgroundTaskQueue : INotificationBackgroundTaskQueue
    {
        private readonly Channel<Func<CancellationToken, ValueTask>> _queue;

        public NotificationBackgroundTaskQueue(int capacity)
        {
            // When the queue is full, writers wait for space instead of items being dropped, so
            // queuing can stall until a reader takes one.
            var options = new BoundedChannelOptions(capacity)
            {
                FullMode = BoundedChannelFullMode.Wait
            };
            _queue = Channel.CreateBounded<Func<CancellationToken, ValueTask>>(options);
        }

        public async ValueTask QueueBackgroundWorkItemAsync(Func<CancellationToken, ValueTask> workItem)
        {
            if (workItem == null)
                throw new ArgumentNullException(nameof(workItem));

            await _queue.Writer.WriteAsync(workItem);
        }

        public async ValueTask<Func<CancellationToken, ValueTask>> DequeueAsync(CancellationToken cancellationToken)
        {
            // Waits until an item arrives or the token is cancelled.
            var workItem = await _queue.Reader.ReadAsync(cancellationToken);
            return workItem;
        }
    }
}
