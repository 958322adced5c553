namespace SharpMap.Rendering
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading;
    using log4net;

    /// <summary>
    /// Runs queued actions one at a time, in order, on one background thread started on demand.
    /// </summary>
    public class SingleThreadedWorkQueue
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SingleThreadedWorkQueue));

        private readonly string threadName;

        private readonly BlockingCollection<Action> actionQueue;

        private Thread thread;

        private readonly ManualResetEvent idleResetEvent = new ManualResetEvent(true);

        private bool canceled;

        public SingleThreadedWorkQueue(string threadName)
        {
            this.threadName = threadName;
            actionQueue = new BlockingCollection<Action>();
        }

        private void WorkLoop()
        {
            bool exit = false;
            // Cleared here and set only after the loop ends, so WaitTillIdle blocks until the
            // queue is drained.
            idleResetEvent.Reset();
            while (!exit)
            {
                try
                {
                    Action actionInQueue;
                    // TryTake without a timeout does not block: an empty queue ends the thread,
                    // and the next Enqueue starts a new one.
                    bool taken = actionQueue.TryTake(out actionInQueue);
                    if (!taken)
                    {
                        exit = true;
                        continue;
                    }
                    // After CancelAllActions, remaining actions are taken and dropped; the flag is
                    // cleared once the queue is empty.
                    if (canceled)
                    {
                        continue;
                    }
                    lock (this)
                    {
                        IsIdle = false;
                    }

                    actionInQueue();
                }
                catch (Exception e)
                {
                    log.WarnFormat("Error during rendering : {0}", e.Message);
                }
                finally
                {
                    lock (this)
                    {
                        IsIdle = true;
                    }
                }
            }
            canceled = false;
            idleResetEvent.Set();
        }

        public bool IsIdle { get; private set; }

        public void CancelAllActions()
        {
            this.canceled = true;
        }

        public void WaitTillIdle()
        {

            // Waiting on the worker thread itself would never return, since only that thread sets
            // the event.
            if (thread == null || Thread.CurrentThread.ManagedThreadId != thread.ManagedThreadId)
            {
                idleResetEvent.WaitOne();
            }
        }

        public void Enqueue(Action action)
        {
            actionQueue.Add(action);
            if (thread != null && thread.IsAlive)
            {
                return;
            }
            thread = new Thread(WorkLoop) { Name = threadName, IsBackground = true };
            thread.Start();
        }

        public BlockingCollection<Action> ActionQueue
        {
            get { return actionQueue; }
        }
    }
}
