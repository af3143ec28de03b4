/*
 * Contract for a queue of cancellable, Task-returning work items, with an awaitable dequeue and a
 * check for emptiness.
 */
using System.Threading.Tasks;
using System.Threading;
using System;

namespace EaInfoportT3.Services
{
    public interface IBackgroundTaskQueue
    {
        #region Methods

        public void QueueBackgroundWorkItem(Func<CancellationToken, Task> workItem);

        /// <summary>
        /// Callers await the next queued delegate, then invoke it with their own token.
        /// </summary>
        public Task<Func<CancellationToken, Task>> DequeueAsync(CancellationToken cancellationToken);
        #endregion

        bool IsEmpty { get; }
    }
}
