using System;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.BackgroundQueue
{
    /// <summary>
    /// Queue for notification work, kept apart from the general background queue.
    /// </summary>
    public interface INotificationBackgroundTaskQueue
    {
        /// <summary>
        /// Queues/Enqueues a Task 
        /// <para> Workflow 1. queue a task 2. process the task 3. dequeue the task 4. repeat while at least one task is in the queue</para>
        /// </summary>
        ValueTask QueueBackgroundWorkItemAsync(
            Func<CancellationToken, ValueTask> workItem);
        /// <summary>
        /// Dequeues the first Task of the queue
        /// <para> Workflow 1. queue a task 2. process the task 3. dequeue the task 4. repeat while at least one task is in the queue</para>
        /// </summary>
        ValueTask<Func<CancellationToken, ValueTask>> DequeueAsync(
            CancellationToken cancellationToken);
    }
}
