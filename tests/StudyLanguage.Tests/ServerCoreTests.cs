/*
 * Tests the study server that Factory creates. The tests cover adding, changing and deleting
 * studies with their change events, taking in edits made to a study's file outside the server,
 * keeping studies across server instances, honouring a client that declines a delete, and not
 * loading a cache file the server never writes. Studies and cache files live in the shared folder
 * set up by StudyEnv.Init and carry over from one server to the next. For that reason each test
 * opens its own server and deletes what it added, and the cache test restores the cache files it
 * overwrote. The Studies extension turns the callback-based GetAll into an array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PowerLanguage.Common;
using PowerLanguage.Server;
using Xunit;

namespace StudyServerTests
{
    public class ServerCoreTests
    {
        public ServerCoreTests() { StudyEnv.Init(); }

        [Fact]
        public void AddsChangesAndDeletesStudiesWithTheirEvents()
        {
            using (IStudyServer server = new Factory())
            {
                var events = new List<KeyValuePair<EStudyChangeAttributes, string>>();
                // Records one (kind, name) pair per study in each event so that the order and
                // count can be compared at the end.
                TStudyChanged onChange = (techs, how) => events.AddRange(techs.Select(t => new KeyValuePair<EStudyChangeAttributes, string>(how, t.Name)));
                server.EChange += onChange;
                // With the return type int, the generated source names
                // FunctionSeries<System.Int32>.
                IStudy fn = StudyFactory.Get(StudyLanguage.CS).CreateF(StudyLanguage.CS, "CoreFn", false, typeof(int));
                Assert.Contains("FunctionSeries<System.Int32>", fn.Text);

                server.Add(fn);
                // The duplicate Add raises no event, as the final list of exactly three entries
                // shows.
                Assert.Throws<StudyAlreadyExistException>(() => server.Add(fn.Clone(fn.ID)));
                IStudy changed = fn.Clone(fn.ID);
                changed.Text = "// changed";
                server.Change(changed);
                Assert.Equal("// changed", server.Studies().Single(s => s.ID == fn.ID).Text);
                server.Delete(fn.ID);
                Assert.DoesNotContain(server.Studies(), s => s.ID == fn.ID);
                server.EChange -= onChange;

                // Expected events in order: Added, Changed, Deleted.
                Assert.Equal(new[]
                {
                    new KeyValuePair<EStudyChangeAttributes, string>(EStudyChangeAttributes.Added, "CoreFn"),
                    new KeyValuePair<EStudyChangeAttributes, string>(EStudyChangeAttributes.Changed, "CoreFn"),
                    new KeyValuePair<EStudyChangeAttributes, string>(EStudyChangeAttributes.Deleted, "CoreFn"),
                }, events);
            }
        }

        [Fact]
        public void AnOutsideEditIsTakenInButAFileOlderThanTheServersLastEditIsNot()
        {
            using (IStudyServer server = new Factory())
            {
                IStudy fn = StudyFactory.Get(StudyLanguage.CS).CreateF(StudyLanguage.CS, "GateFn", false, typeof(int));
                server.Add(fn);
                IStudy changed = fn.Clone(fn.ID);
                changed.Text = "// changed";
                // The Change gives the server a last edit time for the older file to be compared
                // against.
                server.Change(changed);
                Func<string> text = () => server.Studies().Single(s => s.ID == fn.ID).Text;
                try
                {
                    // The older file is made beside the watched folder and moved in with its time.
                    string older = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(fn.FileName)), "older.tmp");
                    File.WriteAllText(older, "// older");
                    // Setting the write time a minute back makes the file older than the server's
                    // last edit.
                    File.SetLastWriteTimeUtc(older, DateTime.UtcNow.AddMinutes(-1));
                    File.Delete(fn.FileName);
                    File.Move(older, fn.FileName);
                    // After three seconds, which is long enough for the server to react, the
                    // server's text must still be the changed one.
                    Thread.Sleep(3000);
                    Assert.Equal("// changed", text());

                    // A fresh write carries the current time, so it is newer than the server's
                    // last edit and must be taken in.
                    File.WriteAllText(fn.FileName, "// outside");
                    // Polls up to 100 times at 100 ms, about ten seconds, for the outside text to
                    // arrive.
                    for (int i = 0; i < 100 && text() != "// outside"; i++)
                        Thread.Sleep(100);
                    Assert.Equal("// outside", text());
                }
                finally
                {
                    server.Delete(fn.ID);
                }
            }
        }

        [Fact]
        public void StudiesAreKeptAcrossServerRestarts()
        {
            // Each study is added by its own server instance, and a third instance must list both
            // studies, read back from the shared folder.
            IStudy first = StudyFactory.Get(StudyLanguage.CS).CreateF(StudyLanguage.CS, "KeptFirst", true, typeof(double));
            IStudy second = StudyFactory.Get(StudyLanguage.CS).CreateF(StudyLanguage.CS, "KeptSecond", true, typeof(double));
            using (IStudyServer server = new Factory())
                server.Add(first);
            using (IStudyServer server = new Factory())
                server.Add(second);
            using (IStudyServer server = new Factory())
            {
                // The list is taken before the delete, so the asserts check what the third server
                // loaded.
                IStudy[] all = server.Studies();
                server.Delete(first.ID, second.ID);
                Assert.Contains(all, s => s.ID == first.ID);
                Assert.Contains(all, s => s.ID == second.ID);
            }
        }

        [Fact]
        public void ADeleteThatAClientDeclinesIsRefusedAndTheStudyStays()
        {
            using (IStudyServer server = new Factory())
            {
                IStudy fn = StudyFactory.Get(StudyLanguage.CS).CreateF(StudyLanguage.CS, "KeptFn", true, typeof(double));
                server.Add(fn);
                // Declines every ID the server asks about.
                TQueryStudiesForChange decline = (ids, how, answer) => answer.Decline(ids);
                server.EQueryForChange += decline;
                try
                {
                    // The refused Delete throws StudyInvalidOperationException, whose IDs are the
                    // declined ones, and the study stays listed.
                    var ex = Assert.Throws<StudyInvalidOperationException>(() => server.Delete(fn.ID));
                    Assert.Equal(new[] { fn.ID }, ex.IDs);
                    Assert.Contains(server.Studies(), s => s.ID == fn.ID);
                }
                finally
                {
                    // The handler is removed first, otherwise the cleanup delete would be declined
                    // too.
                    server.EQueryForChange -= decline;
                    server.Delete(fn.ID);
                }
            }
        }

        [Fact]
        public void ACacheHoldingATypeThatTheServerNeverWritesIsNotLoaded()
        {
            string[] files = { Utils.CommonAppDataPath + "Cache.tss", Utils.CommonAppDataPath + "CopyCache.tss" };
            // Keeps the bytes of both cache files, or null where a file is missing, so that
            // finally can restore each file or delete it.
            byte[][] kept = files.Select(f => File.Exists(f) ? File.ReadAllBytes(f) : null).ToArray();
            IStudy fn = StudyFactory.Get(StudyLanguage.CS).CreateF(StudyLanguage.CS, "CachedFn", true, typeof(double));
            // Builds a gzipped cache under the server core's type names, whose storage dictionary
            // holds fn.
            new Written("PowerLanguage.ServerCore.ServerCoreImpl+PersistManager+PersistentContent", "PowerLanguageServerCore",
                "version", 1, "LastAssemblyPath", null, "other", new Version(1, 0),
                "m_storage", new Written("PowerLanguage.ServerCore.ServerCoreImpl+TechStorage", "PowerLanguageServerCore",
                    "version", 1, "m_techniques", new Dictionary<StudyID, IStudy> { { fn.ID, fn } })).WriteTo(files[0]);
            try
            {
                // A new server must not list fn from this cache.
                using (IStudyServer server = new Factory())
                    Assert.DoesNotContain(server.Studies(), s => s.ID == fn.ID);
            }
            finally
            {
                if (File.Exists(fn.FileName))
                    File.Delete(fn.FileName);
                for (int i = 0; i < files.Length; i++)
                {
                    if (kept[i] != null)
                        File.WriteAllBytes(files[i], kept[i]);
                    else
                        File.Delete(files[i]);
                }
            }
        }
    }

    internal static class ServerExtensions
    {
        /// <summary>
        /// Only the studies handed to the callback are returned; if the callback had not run by the
        /// time GetAll returns, the result would be null.
        /// </summary>
        public static IStudy[] Studies(this IStudyServer server)
        {
            IStudy[] all = null;
            server.GetAll((techs, how) => all = techs);
            return all;
        }
    }
}
