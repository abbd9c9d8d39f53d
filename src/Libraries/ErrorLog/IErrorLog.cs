using System.Collections.Generic;
using System.Collections.ObjectModel;

using Lansano.Library.Component.Utils;

namespace Lansano.Library.Component.ErrorLog
{
    /// <summary>
    /// Contract for a log of prioritised text entries. The List methods return the stored entries
    /// with their log-wide ids. The ObservableCollection methods return copies numbered from 1
    /// within the returned set. GetLastEntry returns an Invalid placeholder when the log is empty,
    /// while GetLastMessage, GetLastWarning and GetLastError return null when nothing of that kind
    /// exists.
    /// </summary>
    public interface IErrorLog
    {
        /// <summary>
        /// Number of all log entries.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Number of error entries added to the log.
        /// </summary>
        int Errors{ get; }

        /// <summary>
        /// Number of warning entries added to the log.
        /// </summary>
        int Warnings { get; }

        /// <summary>
        /// Number of message entries added to the log.
        /// </summary>
        int Messages { get; }

        /// <summary>
        /// Boolen to notify observer of log's update.
        /// </summary>
        bool Notify { get; set; }

        /// <summary>
        /// Add a description to messages collection.
        /// </summary>
        void Message(string text);

        /// <summary>
        /// Add a description to messages collection.
        /// </summary>
        void Message(string text, bool notify);

        /// <summary>
        /// Add a description to error log collection.
        /// </summary>
        void Error(string text);

        /// <summary>
        /// Add a description to error log collection.
        /// </summary>
        void Error(string text, bool notify);

        /// <summary>
        /// Add a description to warning log collection.
        /// </summary>
        void Warning(string text);

        /// <summary>
        /// Add a description to warning log collection.
        /// </summary>
        void Warning(string text, bool notify);

        /// <summary>
        /// Get all log descriptions from the log of log descriptions.
        /// </summary>
        List<LogEntry> GetLog();

        /// <summary>
        /// Get all log messages from the log of log messages.
        /// </summary>
        List<LogEntry> GetMessages();

        /// <summary>
        /// Get all log warnings from the log of log warnings.
        /// </summary>
        List<LogEntry> GetWarnings();

        /// <summary>
        /// Get all error log descriptions from error log collection of errors.
        /// </summary>
        List<LogEntry> GetErrors();

        /// <summary>
        /// Get the last log description.
        /// </summary>
        LogEntry GetLastEntry();

        /// <summary>
        /// Get last message from message log collection.
        /// </summary>
        LogEntry GetLastMessage();

        /// <summary>
        /// Get last warning from warning log collection.
        /// </summary>
        LogEntry GetLastWarning();

        /// <summary>
        /// Get last error from error log collection.
        /// </summary>
        LogEntry GetLastError();

        /// <summary>
        /// Get all log decriptions as collection of log entries.
        /// </summary>
        ObservableCollection<LogEntry> GetLogCollection();

        /// <summary>
        /// Get all error description log collection as collection of log entries.
        /// </summary>
        ObservableCollection<LogEntry> GetErrorCollection();

        /// <summary>
        /// Get all warning description log collection as collection of log entries.
        /// </summary>
        ObservableCollection<LogEntry> GetWarningCollection();

        /// <summary>
        /// Get all messages log collection as collection of log entries.
        /// </summary>
        ObservableCollection<LogEntry> GetMessageCollection();

        /// <summary>
        /// Clear all log collections.
        /// </summary>
        void Clear();
    }

    /// <summary>
    /// Error has the value 0, so a default LogPriority reads as Error, not Invalid.
    /// </summary>
    public enum LogPriority
    {
        Error,
        Warning,
        Message,
        /// <summary>
        /// Used only for the placeholder returned by GetLastEntry on an empty log.
        /// </summary>
        Invalid
    }
}
