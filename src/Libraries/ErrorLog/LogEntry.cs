/*
 * Holds one log record: a numeric id, a priority and its text, all still settable after
 * construction.
 */
namespace Lansano.Library.Component.ErrorLog
{
    public class LogEntry
    {
        #region Properties

        public LogPriority Priority { get; set; }
        public int Id { get; set; }
        public string Description { get; set; }
        #endregion

        public LogEntry(int id, LogPriority priority, string description)
        {
            this.Id = id;
            this.Priority = priority;
            this.Description = description;
        }
    }
}
