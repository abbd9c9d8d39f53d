/*
 * Shows the error log in use. A console observer prints a line for each of the four entries as it
 * is logged. The program then prints the counts, lists the errors two ways and clears the log.
 */
using System;

using Lansano.Library.Component.ErrorLog;
using Lansano.Library.Component.Utils;

IErrorLog log = new ErrorLog();
((ISubject)log).Attach(new ConsoleObserver());

log.Message("Application started.");
log.Warning("Disk is almost full.");
log.Error("File not found.");
log.Error("Access denied.");

Console.WriteLine($"Count: {log.Count}, messages: {log.Messages}, warnings: {log.Warnings}, errors: {log.Errors}");

foreach (LogEntry entry in log.GetErrors())
{
    Console.WriteLine($"Error in log, id {entry.Id}: {entry.Description}");
}

// The collection renumbers errors from 1, so this prints ids 1 and 2, where the loop above prints
// their log ids 3 and 4.
foreach (LogEntry entry in log.GetErrorCollection())
{
    Console.WriteLine($"Error in collection, id {entry.Id}: {entry.Description}");
}

log.Clear();
Console.WriteLine($"Cleared, count: {log.Count}");

/// <summary>
/// Observer that prints the log's state and last entry on each update.
/// </summary>
class ConsoleObserver : IObserver
{
    public ISubject Subject { get; set; }

    public void Update()
    {
        LogEntry entry = ((IErrorLog)Subject).GetLastEntry();
        Console.WriteLine($"{Subject.State}: {entry.Id} {entry.Priority} {entry.Description}");
    }
}
