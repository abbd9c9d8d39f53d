namespace Lansano.Library.Component.Utils
{
    /// <summary>
    /// An error log notifies once per entry, with State "MessageLogUpdate", "WarningLogUpdate" or
    /// "ErrorLogUpdate".
    /// </summary>
    public interface ISubject
    {
        /// <summary>
        /// State of the subject as of its last notification.
        /// </summary>
        string State { get; }

        /// <summary>
        /// Attach an observer to be told of the subject's updates.
        /// </summary>
        void Attach(IObserver observer);

        /// <summary>
        /// Detach an observer from the subject.
        /// </summary>
        void Detach(IObserver observer);

        /// <summary>
        /// Set the subject's state and update all attached observers.
        /// </summary>
        void Notify(string state);
    }
}
