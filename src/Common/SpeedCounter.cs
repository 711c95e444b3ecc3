/*
 * Times one interval at a time with a Stopwatch: Start clears and restarts it, and Stop freezes it
 * so the elapsed value can be read.
 */
using System.Diagnostics;

namespace BlitzenPreview.Common
{
    /// <summary>
    /// Increment a count and stop it to get the elapsed time in milliseconds
    /// </summary>
    sealed class SpeedCounter
    {
        private long m_elapsedTime;
        private Stopwatch m_stopwatch;
        public SpeedCounter()
        {
            m_stopwatch = new Stopwatch();
        }
        public void Start()
        {
            // Stopwatch.Start resumes from the time already accumulated, so the reset is what
            // makes each measurement begin at zero.
            m_stopwatch.Reset();
            m_stopwatch.Start();
        }
        public void Stop()
        {
            m_stopwatch.Stop();
            m_elapsedTime = m_stopwatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// This reads the stopwatch directly, so the value grows while it runs and stays fixed
        /// after Stop.
        /// </summary>
        public long ElapsedTimeInMilliSeconds { get { return m_stopwatch.ElapsedMilliseconds; } }
    }
}
