/*
 * Holds a session's token, timeout in milliseconds, retry count, mode and phase as plain settable
 * properties. The phase-only constructor sets Phase and then calls Reset, which gives the other
 * four values an empty token, timeout 20, retry count 0 and a new CoroutineTarget. The
 * five-argument constructor takes every value from its arguments.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace Gameplay
{
    public sealed class SessionHandle : System.IDisposable
    {
        public SessionHandle(SearchDirection phase)
        {
            this.Phase = phase;
            // Phase is assigned before Reset runs, and Reset never touches Phase, so the caller's
            // phase survives.
            this.Reset();
        }

        public SessionHandle(string token,
                             int timeoutMs,
                             int retryCount,
                             CoroutineTarget mode,
                             SearchDirection phase)
        {
            // These defaults are all overwritten by the assignments below, so each property ends
            // up with the value passed in.
            this.Token = "";
            this.TimeoutMs = 20;
            this.RetryCount = 0;
            this.Phase = SearchDirection.Normal;

            this.Token = token;
            this.TimeoutMs = timeoutMs;
            this.RetryCount = retryCount;
            this.Mode = mode;
            this.Phase = phase;
        }

        #region Variables

        public string Token { get { return _token; } set { _token = value; } }
        private string _token = string.Empty;

        public int TimeoutMs { get { return _timeoutMs; } set { _timeoutMs = value; } }
        private int _timeoutMs = 20;

        public int RetryCount { get { return _retryCount; } set { _retryCount = value; } }
        private int _retryCount = 0;

        public CoroutineTarget Mode { get { return _mode; } set { _mode = value; } }
        private CoroutineTarget _mode;

        public SearchDirection Phase { get { return _phase; } set { _phase = value; } }
        private SearchDirection _phase = SearchDirection.Normal;

        #endregion

        #region Pubbli Methods

        public void Dispose()
        {
        }

        public void Reset()
        {
            Token = "";
            TimeoutMs = 20;
            // Both branches yield 0, so the retry count goes back to 0 whatever the phase.
            RetryCount = Phase == SearchDirection.Easy ? 0 : 0;
            Mode = new CoroutineTarget();
        }

        public bool IsAtRetryLimit()
        {
            // Both branches compare against 0, so this is true only when RetryCount is 0. For
            // example, it is true right after Reset and false once RetryCount is 1.
            return RetryCount == (Phase == SearchDirection.Easy ? 0 : 0);
        }
             
        #endregion
    }
}
