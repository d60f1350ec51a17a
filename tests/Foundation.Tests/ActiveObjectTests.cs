/*
 * Checks that ActiveObjectOnThread runs queued work in order on a thread of its own: fifty DoAsync
 * calls, then a DoSync that returns its worker's thread id. Because DoSync waits for its result,
 * all fifty additions must be done, in order, by then.
 */
using System.Collections.Generic;
using System.Threading;
using IxteTo.ActiveObject;
using Xunit;

namespace Foundation.Tests
{
    public class ActiveObjectTests
    {
        [Fact]
        public void WorkRunsInOrderOnItsOwnThreadAndDoSyncWaits()
        {
            using (var active = new ActiveObjectOnThread())
            {
                var seen = new List<int>();
                int caller = Thread.CurrentThread.ManagedThreadId;
                for (int i = 0; i < 50; i++) { int n = i; active.DoAsync(() => seen.Add(n)); }
                int worker = active.DoSync(() => Thread.CurrentThread.ManagedThreadId);
                Assert.NotEqual(caller, worker);
                Assert.Equal(50, seen.Count);
                for (int i = 0; i < 50; i++) Assert.Equal(i, seen[i]);
            }
        }
    }
}
