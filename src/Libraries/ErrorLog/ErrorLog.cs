/*
 * Keeps an in-memory, append-only list of prioritized log entries with one counter per priority,
 * and tells attached observers when an entry is added. Each of the three adding paths appends
 * under a lock and bumps the running total and its own counter. Then, if asked, it calls Notify
 * with a state string naming the priority, which observers read through State. Readers copy
 * entries out under the same lock, either as the stored objects in a List or as renumbered copies
 * in an ObservableCollection. Clear resets counters and entries but leaves observers attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Lansano.Library.Component.Utils;

namespace Lansano.Library.Component.ErrorLog
{
    /// <summary>
    /// Implements IErrorLog explicitly, so the logging members are reachable only through an
    /// IErrorLog reference, while the observer members are public on the class.
    /// </summary>
    public class ErrorLog : IErrorLog, ISubject
    {
        #region Private Variables

        private int m_errors = 0;
        private int m_warnings = 0;
        private int m_messages = 0;
        /// <summary>
        /// Running total used to number new entries; only Clear resets it.
        /// </summary>
        private int m_count = 0;
        private List<LogEntry> m_log;
        /// <summary>
        /// Static, so this one lock is shared by every ErrorLog instance: appends and reads on
        /// different logs wait on each other.
        /// </summary>
        private static object syncLock = new object();
        #endregion

        #region Constructor

        public ErrorLog()
        {
            m_log = new List<LogEntry>();
        }
        #endregion

        #region IErrorLog

        int IErrorLog.Count
        {
            // Reads the list size rather than m_count; both grow together on each append and are
            // reset together in Clear.
            get { return m_log.Count; }
        }

        int IErrorLog.Errors
        {
            get { return m_errors; }
        }

        int IErrorLog.Warnings
        {
            get { return m_warnings; }
        }

        int IErrorLog.Messages
        {
            get { return m_messages; }
        }

        /// <summary>
        /// Default used by the one-argument Message, Error and Warning; starts true.
        /// </summary>
        private bool m_notify = true;

        bool IErrorLog.Notify
        {
            get { return m_notify; }
            set { m_notify = value; }
        }

        void IErrorLog.Message(string text)
        {
            this.Message(text, m_notify);
        }

        void IErrorLog.Error(string text)
        {
            this.Error(text, m_notify);
        }

        void IErrorLog.Warning(string text)
        {
            this.Warning(text, m_notify);
        }

        void IErrorLog.Message(string text, bool notify)
        {
            this.Message(text, notify);
        }

        void IErrorLog.Error(string text, bool notify)
        {
            this.Error(text, notify);
        }

        void IErrorLog.Warning(string text, bool notify)
        {
            this.Warning(text, notify);
        }

        ObservableCollection<LogEntry> IErrorLog.GetLogCollection()
        {
            return this.GetLogCollection();
        }

        List<LogEntry> IErrorLog.GetLog()
        {
            return this.GetLog();
        }

        ObservableCollection<LogEntry> IErrorLog.GetMessageCollection()
        {
            return this.GetMessageCollection();
        }

        List<LogEntry> IErrorLog.GetMessages()
        {
            return this.GetMessages();
        }

        ObservableCollection<LogEntry> IErrorLog.GetWarningCollection()
        {
            return this.GetWarningCollection();
        }

        List<LogEntry> IErrorLog.GetWarnings()
        {
            return this.GetWarnings();
        }

        ObservableCollection<LogEntry> IErrorLog.GetErrorCollection()
        {
            return this.GetErrorCollection();
        }

        List<LogEntry> IErrorLog.GetErrors()
        {
            return this.GetErrors();
        }

        LogEntry IErrorLog.GetLastEntry()
        {
            return this.GetLastEntry();
        }

        LogEntry IErrorLog.GetLastMessage()
        {
            // LastOrDefault yields null when no message exists, unlike GetLastEntry, which returns
            // a placeholder.
            return GetMessages().LastOrDefault();
        }

        LogEntry IErrorLog.GetLastWarning()
        {
            return GetWarnings().LastOrDefault();
        }

        LogEntry IErrorLog.GetLastError()
        {
            return GetErrors().LastOrDefault();
        }

        void IErrorLog.Clear()
        {
            this.Clear();
        }
        #endregion

        #region ISubject

        /// <summary>
        /// Holds the state string of the latest Notify that found an observer list; empty until
        /// then.
        /// </summary>
        string m_subjectState = "";

        public string State
        {
            get { return m_subjectState; }
        }

        public void Attach(IObserver observer)
        {
            // The observer list is created on the first Attach, so Notify before any Attach
            // returns early.
            if (m_observers == null)
            {
                m_observers = new List<IObserver>();
            }
            m_observers.Add(observer);
        }

        public void Detach(IObserver observer)
        {
            m_observers.Remove(observer);
        }

        public void Notify(string state)
        {
            if (m_observers == null)
            {
                return;
            }

            // State changes only when the observer list exists, so with no list it keeps its
            // previous value.
            m_subjectState = state;
            foreach (IObserver observer in m_observers)
            {
                // Each observer gets this log as its subject before Update, so it can read State
                // to learn which priority changed.
                observer.Subject = this;
                observer.Update();
            }
        }
        #endregion

        #region Implementations

        private void Message(string text, bool notify)
        {
            lock (syncLock)
            {
                // Id is m_count + 1, so entries are numbered 1, 2, 3 in insertion order across all
                // priorities; after two errors, a message gets id 3.
                m_log.Add(new LogEntry(m_count + 1, LogPriority.Message, text));
                m_count++;
                m_messages++;
            }

            // Notification runs after the lock is released, so observers run without holding
            // syncLock and other threads can keep logging during their Update.
            if (notify == true)
            {
                this.Notify("MessageLogUpdate");
            }
        }

        private void Error(string text, bool notify)
        {
            lock (syncLock)
            {
                m_log.Add(new LogEntry(m_count + 1, LogPriority.Error, text));
                m_count++;
                m_errors++;
            }

            if (notify == true)
            {
                this.Notify("ErrorLogUpdate");
            }
        }

        private void Warning(string text, bool notify)
        {
            lock (syncLock)
            {
                m_log.Add(new LogEntry(m_count + 1, LogPriority.Warning, text));
                m_count++;
                m_warnings++;
            }
            if (notify == true)
            {
                this.Notify("WarningLogUpdate");
            }
        }

        private ObservableCollection<LogEntry> GetLogCollection()
        {
            // New LogEntry objects are built, so editing items in the returned collection does not
            // change the stored entries; ids restart at 1.
            int id = 1;
            ObservableCollection<LogEntry> collection = new ObservableCollection<LogEntry>();

            lock (syncLock)
            {
                foreach (LogEntry entry in m_log)
                {
                    collection.Add(new LogEntry(id++, entry.Priority, entry.Description));
                }
            }
            return collection;
        }

        private List<LogEntry> GetLog()
        {
            List<LogEntry> list = new List<LogEntry>();
            lock (syncLock)
            {
                // Copies the references into a new list: the list can be changed freely, but its
                // entries are the same objects held by the log.
                list.AddRange(m_log);
            }
            return list;
        }

        private ObservableCollection<LogEntry> GetMessageCollection()
        {
            // Ids count only messages, so the third message gets id 3 here even if its stored id
            // is 7.
            int id = 1;
            ObservableCollection<LogEntry> collection = new ObservableCollection<LogEntry>();

            lock (syncLock)
            {
                foreach (LogEntry entry in m_log)
                {
                    if (entry.Priority == LogPriority.Message)
                    {
                        collection.Add(new LogEntry(id++, entry.Priority, entry.Description));
                    }
                }
            }

            return collection;
        }

        private List<LogEntry> GetMessages()
        {
            List<LogEntry> list = new List<LogEntry>();

            lock (syncLock)
            {
                // Returns the stored entries themselves, keeping their log-wide ids, unlike
                // GetMessageCollection.
                foreach (LogEntry entry in m_log)
                {
                    if (entry.Priority == LogPriority.Message)
                    {
                        list.Add(entry);
                    }
                }
            }

            return list;
        }

        private ObservableCollection<LogEntry> GetWarningCollection()
        {
            int id = 1;
            ObservableCollection<LogEntry> collection = new ObservableCollection<LogEntry>();

            lock (syncLock)
            {
                foreach (LogEntry entry in m_log)
                {
                    if (entry.Priority == LogPriority.Warning)
                    {
                        collection.Add(new LogEntry(id++, entry.Priority, entry.Description));
                    }
                }
            }

            return collection;
        }

        private List<LogEntry> GetWarnings()
        {
            List<LogEntry> list = new List<LogEntry>();

            lock (syncLock)
            {
                foreach (LogEntry entry in m_log)
                {
                    if (entry.Priority == LogPriority.Warning)
                    {
                        list.Add(entry);
                    }
                }
            }

            return list;
        }

        private ObservableCollection<LogEntry> GetErrorCollection()
        {
            // Same renumbering as the message collection, counting only errors.
            int id = 1;
            ObservableCollection<LogEntry> collection = new ObservableCollection<LogEntry>();

            lock (syncLock)
            {
                foreach (LogEntry entry in m_log)
                {
                    if (entry.Priority == LogPriority.Error)
                    {
                        collection.Add(new LogEntry(id++, entry.Priority, entry.Description));
                    }
                }
            }

            return collection;
        }

        private List<LogEntry> GetErrors()
        {
            List<LogEntry> list = new List<LogEntry>();

            lock (syncLock)
            {
                foreach (LogEntry entry in m_log)
                {
                    if (entry.Priority == LogPriority.Error)
                    {
                        list.Add(entry);
                    }
                }
            }

            return list;
        }


        private LogEntry GetLastEntry()
        {
            lock (syncLock)
            {
                if (m_log.Count > 0)
                {
                    return m_log[m_log.Count - 1];
                }
            }

            // An empty log yields a placeholder with id 0 and Invalid priority instead of null, so
            // callers can test Priority.
            return new LogEntry(0, LogPriority.Invalid, "");
        }

        private void Clear()
        {
            lock (syncLock)
            {
                // Resetting m_count makes ids start again at 1 for the next entry.
                m_count = 0;
                m_errors = 0;
                m_warnings = 0;
                m_messages = 0;
                m_log.Clear();
            }
        }
        #endregion

        #region Private Variables

        /// <summary>
        /// Null until the first Attach; attached observers stay in place through Clear.
        /// </summary>
        private List<IObserver> m_observers;
        #endregion
    }
}
