/*
 * Runs queued delegates one at a time, in queue order, on a single background loop started by the
 * constructor. A semaphore counts queued items: every AddTask enqueues then releases once, and the
 * loop waits once per dequeue. The init delegate runs on that loop before any task, and only once
 * the first task has been added. The generic AddTask blocks its caller until the worker has run
 * the delegate, then returns its value or rethrows its exception.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
namespace Calnotec.Utility.Helpers
{
    public class TaskManager
    {
        private readonly ConcurrentQueue<object> taskQueue;
        private readonly object initTask;
        /// <summary>
        /// Starts at zero; with a maximum of 100, Release throws SemaphoreFullException once 100
        /// releases are waiting unconsumed.
        /// </summary>
        private readonly Semaphore sem = new System.Threading.Semaphore(0, 100);
        private readonly CancellationTokenSource cts;

        public TaskManager(Func<Task> initTask)
        {
            this.initTask = initTask;
            this.taskQueue = new ConcurrentQueue<object>();
            this.cts = new CancellationTokenSource();
            Task.Factory.StartNew(Run, cts.Token);
        }
        public TaskManager(Action initTask)
        {
            this.initTask = initTask;
            this.taskQueue = new ConcurrentQueue<object>();
            this.cts = new CancellationTokenSource();
            Task.Factory.StartNew(Run, cts.Token);
        }

        public void AddTask(Func<Task> task)
        {
            taskQueue.Enqueue(task);
            sem.Release();
        }

        public void AddTask(Action task)
        {
            taskQueue.Enqueue(task);
            sem.Release();
        }

        /// <summary>
        /// Blocks the calling thread until the worker reaches this item, so it must not be called
        /// from a task already running on the worker, which would then wait on itself.
        /// </summary>
        public T AddTask<T>(Func<T> task)
        {
            T result = default(T);
            Exception error = null;
            using var mre = new ManualResetEvent(false);
            // Wrapped as an Action, so the worker runs it whatever T is; what the task throws is
            // handed to the caller instead of escaping the worker.
            taskQueue.Enqueue(new Action(() =>
            {
                try
                {
                    result = task();
                }
                catch (Exception e)
                {
                    error = e;
                }
                mre.Set();
            }));
            sem.Release();
            mre.WaitOne();
            if (error != null)
            {
                // Rethrows on the caller's thread while keeping the stack trace from where the
                // task threw.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
            return result;
        }

        public void Close()
        {
            try
            {
                // Cancellation is checked only between tasks, so a loop already waiting in WaitOne
                // runs one more added task before it exits.
                cts.Cancel();
            }
            catch (Exception)
            {
            }
        }

        private async Task Init()
        {
            if (initTask is Func<Task>)
            {
                await (initTask as Func<Task>)();
            }
            else if (initTask is Action)
            {
                (initTask as Action)();
            }
        }

        private async void Run()
        {
            // Waits for the first AddTask release, so Init is deferred until work arrives.
            sem.WaitOne();
            await Init();
            // From here the count stays in step with queued items: each AddTask release lets one
            // dequeue through.
            sem.Release();
            while (!cts.IsCancellationRequested)
            {
                object task;
                sem.WaitOne();
                if (taskQueue.TryDequeue(out task))
                {
                    if (task is Func<Task>)
                    {
                        // Awaiting keeps order: the next task is not dequeued until this returned
                        // task completes.
                        await (task as Func<Task>)();
                    }
                    else if (task is Func<object>)
                    {
                        (task as Func<object>)();
                    }
                    else if (task is Action)
                    {
                        (task as Action)();
                    }
                    else if (task is Func<int>)
                    {
                        (task as Func<int>)();
                    }
                    else if (task is Func<double>)
                    {
                        (task as Func<double>)();
                    }
                    else if (task is Func<long>)
                    {
                        (task as Func<long>)();
                    }
                    else if (task is Func<bool>)
                    {
                        (task as Func<bool>)();
                    }
                    else if (task is Func<DateTime>)
                    {
                        (task as Func<DateTime>)();
                    }
                }
            }
        }
    }
}
