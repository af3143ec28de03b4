/*
 * Bounded queue of asynchronous work items, shared between producers that enqueue and a consumer
 * that dequeues and runs them with a cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.BackgroundQueue;

public class NotificationBackgroundTaskQueue : INotificationBackgroundTaskQueue
{
    private readonly
        Channel<Func<CancellationToken, ValueTask>>
        _queue;

    public NotificationBackgroundTaskQueue(int capacity)
    {
        // In Wait mode a full queue makes writers await free space instead of dropping items;
        // capacity must be positive.
        var options = new BoundedChannelOptions(capacity)
        {
            FullMode = BoundedChannelFullMode.Wait
        };
        _queue = Channel.CreateBounded<Func<CancellationToken, ValueTask>>(options);
    }

    public async ValueTask QueueBackgroundWorkItemAsync(
        Func<CancellationToken, ValueTask> workItem)
    {
        if (workItem == null)
        {
            throw new ArgumentNullException(nameof(workItem));
        }

        await _queue.Writer.WriteAsync(workItem);
    }

    public async ValueTask<Func<CancellationToken, ValueTask>>
        DequeueAsync(
            CancellationToken cancellationToken)
    {
        // Waits until an item arrives; cancelling the token ends the wait with an exception.
        Func<CancellationToken, ValueTask> workItem =
            await _queue.Reader.ReadAsync(cancellationToken);

        return workItem;
    }
}
