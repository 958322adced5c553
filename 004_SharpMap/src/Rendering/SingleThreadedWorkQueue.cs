/*
 * Runs queued actions one at a time on a background thread that exists only while work is pending.
 * Enqueue adds an action and, if no worker is running, starts a new thread named threadName that
 * runs WorkLoop. The loop drains the queue and ends when it finds the queue empty. The running
 * flag and the idle event change only under the actionQueue lock, so an exiting worker and a
 * concurrent Enqueue agree on whether a new thread is needed. WaitTillIdle blocks on the event
 * until the queue has drained.
 */
namespace SharpMap.Rendering
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading;
    using log4net;

    public class SingleThreadedWorkQueue
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SingleThreadedWorkQueue));

        private readonly string threadName;

        private readonly BlockingCollection<Action> actionQueue;

        private Thread thread;

        /// <summary>
        /// Set means no work is pending. It starts set so that WaitTillIdle returns at once before
        /// anything is enqueued.
        /// </summary>
        private readonly ManualResetEvent idleResetEvent = new ManualResetEvent(true);

        private bool running;

        public SingleThreadedWorkQueue(string threadName)
        {
            this.threadName = threadName;
            actionQueue = new BlockingCollection<Action>();
            IsIdle = true;
        }

        private void WorkLoop()
        {
            bool exit = false;
            while (!exit)
            {
                try
                {
                    Action actionInQueue;
                    // TryTake without a timeout does not block: an empty queue ends the thread,
                    // and the next Enqueue starts a new one. Taking and ending are one step
                    // against Enqueue, so no action is left behind, and the queue is idle then.
                    lock (actionQueue)
                    {
                        if (!actionQueue.TryTake(out actionInQueue))
                        {
                            exit = true;
                            running = false;
                            idleResetEvent.Set();
                            continue;
                        }
                    }
                    lock (this)
                    {
                        IsIdle = false;
                    }

                    // The action runs outside both locks, so other threads can enqueue while it
                    // executes.
                    actionInQueue();
                }
                catch (Exception e)
                {
                    // An exception thrown by an action is logged with its message only, and the
                    // loop goes on to the next action.
                    log.WarnFormat("Error during rendering : {0}", e.Message);
                }
                finally
                {
                    // The finally block also runs on the exit path, so IsIdle is true after the
                    // worker ends.
                    lock (this)
                    {
                        IsIdle = true;
                    }
                }
            }
        }

        public bool IsIdle { get; private set; }

        /// <summary>Drops the actions not yet started.</summary>
        public void CancelAllActions()
        {
            Action dropped;
            // The queue is emptied without taking its lock, and an action that is already running
            // is not stopped.
            while (actionQueue.TryTake(out dropped))
            {
            }
        }

        public void WaitTillIdle()
        {

            // Waiting is skipped on the worker thread itself, because there it would wait on its
            // own action and never return.
            if (thread == null || Thread.CurrentThread.ManagedThreadId != thread.ManagedThreadId)
            {
                idleResetEvent.WaitOne();
            }
        }

        public void Enqueue(Action action)
        {
            lock (actionQueue)
            {
                // Not idle from now on, so WaitTillIdle waits for this action.
                idleResetEvent.Reset();
                actionQueue.Add(action);
                if (running)
                {
                    return;
                }
                running = true;
                thread = new Thread(WorkLoop) { Name = threadName, IsBackground = true };
                thread.Start();
            }
        }

        /// <summary>
        /// Returns the live queue itself, not a copy.
        /// </summary>
        public BlockingCollection<Action> ActionQueue
        {
            get { return actionQueue; }
        }
    }
}
