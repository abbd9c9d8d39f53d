namespace Lansano.Library.Component.Utils
{
    /// <summary>
    /// The error log sets Subject to itself, so Update can read the log through it.
    /// </summary>
    public interface IObserver
    {
        /// <summary>
        /// Subject that last updated the observer.
        /// </summary>
        ISubject Subject { get; set; }

        /// <summary>
        /// Called by the subject on each of its updates.
        /// </summary>
        void Update();
    }
}
