using System.Timers;

namespace FTRestore.Entities
{
    /// <summary>
    /// Single-shot timeout flag for awaiting a response; Elapsed is polled rather than raised as an
    /// event.
    /// </summary>
    public class ResponseTimer
    {
        /// <summary>
        /// Timer object used to track a received request response timeout
        /// </summary>
        private readonly Timer _responseTimer;

        private bool _elapsed;

        /// <summary>
        /// True if a response timeout has occurred; otherwise false
        /// </summary>
        public bool Elapsed
        {
            get { return _elapsed; }
        }

        /// <summary>
        /// Constructor for ResponseTimer
        /// </summary>
        public ResponseTimer()
        {
            _responseTimer = new Timer();
            _elapsed = false;
            // AutoReset false makes it fire at most once per Start.
            _responseTimer.AutoReset = false;
            _responseTimer.Enabled = false;
            // Defaults to one second; Start replaces this with the caller's period.
            _responseTimer.Interval = 1000;
            _responseTimer.Elapsed += TimerElapsedEventHandler;
        }

        /// <summary>
        /// Simple event handler for the _responseTimer object
        /// to handle timeouts when receiving a response
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="e">Arguments for the raised event to pass along</param>
        public void TimerElapsedEventHandler(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread, so readers on other threads may see the flag change at
            // any moment.
            _elapsed = true;
            _responseTimer.Stop();
        }

        /// <summary>
        /// The period is in milliseconds; Start(500) sets Elapsed about half a second later unless
        /// restarted.
        /// </summary>
        public void Start(double timeoutPeriod)
        {
            _responseTimer.Interval = timeoutPeriod;
            // Stopping first and then clearing the flag makes each call begin a fresh countdown,
            // with no stale timeout left over.
            _responseTimer.Stop();
            _elapsed = false;
            _responseTimer.Start();
        }
    }
}
