// Stand-in for the maker's utility library DelftTools.Utils: an array kept in chunks, and a worker that
// runs actions on threads and waits for them.
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DelftTools.Utils
{
    /// <summary>A list of a size set up front.</summary>
    public class ChunkedArray<T> : List<T>
    {
        public ChunkedArray(int size) : base(Enumerable.Repeat(default(T), size))
        {
        }
    }
}

namespace DelftTools.Utils.Collections
{
    public static class ChunkedArrayExtensions
    {
        public static IList<T> ToChunkedArray<T>(this IEnumerable<T> items, int count)
        {
            var array = new ChunkedArray<T>(count);
            var i = 0;
            foreach (var item in items)
            {
                array[i++] = item;
            }
            return array;
        }
    }
}

namespace DelftTools.Utils.Threading
{
    /// <summary>Runs each work item on a thread of its own (or at once, when not multi-threaded).</summary>
    public class ThreadedWorker
    {
        private readonly bool multiThreaded;
        private readonly List<Thread> threads = new List<Thread>();

        public ThreadedWorker(bool multiThreaded)
        {
            this.multiThreaded = multiThreaded;
        }

        public void ProcessWorkItemAsync(System.Action workItem)
        {
            if (!multiThreaded)
            {
                workItem();
                return;
            }
            var thread = new Thread(() => workItem());
            threads.Add(thread);
            thread.Start();
        }

        public void WaitTillAllWorkItemsDone()
        {
            threads.ForEach(t => t.Join());
            threads.Clear();
        }
    }
}
