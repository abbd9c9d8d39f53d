/*
 * Tests the error log through its interface: counts by kind, sequential ids, read-back lists,
 * last-entry lookups, renumbered collections, clearing and observer notifications. Most tests
 * start from NewLog's five entries and compare them as "id priority description" strings built by
 * Describe. Two tests read or clear while a background task logs, checking that nothing throws and
 * numbering stays intact.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Lansano.Library.Component.ErrorLog;
using Lansano.Library.Component.Utils;
using Xunit;

namespace ErrorLogTests
{
    public class ErrorLogTests
    {
        #region Helpers

        /// <summary>
        /// Records the subject's State at each Update, so a test can count notifications and see
        /// which kind of entry caused each.
        /// </summary>
        private class RecordingObserver : IObserver
        {
            public ISubject Subject { get; set; }
            public List<string> States { get; } = new List<string>();

            public void Update()
            {
                States.Add(Subject.State);
            }
        }

        /// <summary>
        /// Logs m1, e1, e2, w1, m2, giving ids 1 to 5 with two messages, two errors and one
        /// warning.
        /// </summary>
        private static IErrorLog NewLog()
        {
            IErrorLog log = new ErrorLog();
            log.Message("m1");
            log.Error("e1");
            log.Error("e2");
            log.Warning("w1");
            log.Message("m2");
            return log;
        }

        private static string[] Describe(IEnumerable<LogEntry> entries)
        {
            return entries.Select(e => $"{e.Id} {e.Priority} {e.Description}").ToArray();
        }

        /// <summary>
        /// Logs without notification; callers poll the returned task until all hundred thousand
        /// writes are done.
        /// </summary>
        private static Task LogOnAnotherThread(IErrorLog log)
        {
            return Task.Run(() =>
            {
                for (int i = 0; i < 100000; i++)
                {
                    log.Message("m", false);
                }
            });
        }
        #endregion

        [Fact]
        public void Recording_RaisesCountsAndNumbersEntriesInOrder()
        {
            IErrorLog log = NewLog();

            Assert.Equal(5, log.Count);
            Assert.Equal(2, log.Messages);
            Assert.Equal(1, log.Warnings);
            Assert.Equal(2, log.Errors);
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, log.GetLog().Select(e => e.Id));
        }

        [Fact]
        public void ReadingBack_ListsAndLastEntriesKeepLogIdsAndPriorities()
        {
            IErrorLog log = NewLog();

            Assert.Equal(new[] { "1 Message m1", "2 Error e1", "3 Error e2", "4 Warning w1", "5 Message m2" }, Describe(log.GetLog()));
            Assert.Equal(new[] { "2 Error e1", "3 Error e2" }, Describe(log.GetErrors()));
            Assert.Equal(new[] { "4 Warning w1" }, Describe(log.GetWarnings()));
            Assert.Equal(new[] { "1 Message m1", "5 Message m2" }, Describe(log.GetMessages()));
            // Each last-of-kind lookup keeps the log id: the last error is e2 with id 3, and the
            // last message and last entry are both m2 with id 5.
            Assert.Equal(new[] { "5 Message m2", "3 Error e2", "4 Warning w1", "5 Message m2" },
                Describe(new[] { log.GetLastEntry(), log.GetLastError(), log.GetLastWarning(), log.GetLastMessage() }));
        }

        [Fact]
        public void ReadingBack_EmptyLogGivesInvalidLastEntryAndNullLastOfKind()
        {
            IErrorLog log = new ErrorLog();
            // An empty log gives an entry with id 0 and priority Invalid rather than null, but
            // per-kind lookups return null when that kind is absent.
            Assert.Equal(new[] { "0 Invalid " }, Describe(new[] { log.GetLastEntry() }));

            log.Warning("w1");
            Assert.Null(log.GetLastError());
            Assert.Null(log.GetLastMessage());
        }

        [Fact]
        public async Task ReadingBack_WhileAnotherThreadLogsDoesNotFail()
        {
            IErrorLog log = new ErrorLog();
            Task writer = LogOnAnotherThread(log);
            // Reads until the writer finishes; an exception from reading a growing list fails the
            // test.
            while (!writer.IsCompleted)
            {
                log.GetMessages();
                log.GetLog();
            }
            await writer;
        }

        [Fact]
        public void Collections_HoldSameEntriesRenumberedFromOne()
        {
            IErrorLog log = NewLog();

            Assert.Equal(Describe(log.GetLog()), Describe(log.GetLogCollection()));
            // GetErrors keeps ids 2 and 3, but the error collection numbers e1 and e2 as 1 and 2.
            Assert.Equal(new[] { "1 Error e1", "2 Error e2" }, Describe(log.GetErrorCollection()));
            Assert.Equal(new[] { "1 Warning w1" }, Describe(log.GetWarningCollection()));
            Assert.Equal(new[] { "1 Message m1", "2 Message m2" }, Describe(log.GetMessageCollection()));
        }

        [Fact]
        public void Clear_ResetsCountsAndNumbering()
        {
            IErrorLog log = NewLog();
            log.Clear();

            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { log.Count, log.Messages, log.Warnings, log.Errors });
            Assert.Empty(log.GetLog());
            log.Error("again");
            Assert.Equal(new[] { "1 Error again" }, Describe(log.GetLog()));
        }

        [Fact]
        public async Task Clear_WhileAnotherThreadLogsKeepsNumberingFromOne()
        {
            IErrorLog log = new ErrorLog();
            Task writer = LogOnAnotherThread(log);
            while (!writer.IsCompleted)
            {
                log.Clear();
                List<LogEntry> entries = log.GetLog();
                // Entries the writer added since the last clear must still run 1, 2, 3 without
                // gaps.
                Assert.Equal(Enumerable.Range(1, entries.Count), entries.Select(e => e.Id));
            }
            await writer;
        }

        [Fact]
        public void Observers_AreUpdatedOncePerEntryWithLogAsSubjectAndItsState()
        {
            IErrorLog log = new ErrorLog();
            log.Message("before any observer");
            RecordingObserver observer = new RecordingObserver();
            ((ISubject)log).Attach(observer);

            log.Message("m");
            log.Warning("w");
            log.Error("e");

            Assert.Same(log, observer.Subject);
            // The message logged before Attach adds no state; each later entry adds one named
            // after its kind.
            Assert.Equal(new[] { "MessageLogUpdate", "WarningLogUpdate", "ErrorLogUpdate" }, observer.States);
        }

        [Fact]
        public void Observers_AreNotUpdatedWhenNotifyIsOffOrAfterDetach()
        {
            IErrorLog log = new ErrorLog();
            RecordingObserver observer = new RecordingObserver();
            ((ISubject)log).Attach(observer);

            log.Message("m", false);
            log.Warning("w", false);
            log.Error("e", false);
            log.Notify = false;
            log.Message("m");
            log.Warning("w");
            log.Error("e");
            // The argument overrides the property: false suppressed notification while Notify was
            // true, and true forces it while Notify is false.
            log.Error("forced", true);
            Assert.Equal(new[] { "ErrorLogUpdate" }, observer.States);

            log.Notify = true;
            ((ISubject)log).Detach(observer);
            log.Message("m");
            Assert.Single(observer.States);
        }
    }
}
