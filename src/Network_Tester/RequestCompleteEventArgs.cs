using System;

namespace Network_Tester
{
    /// <summary>
    /// Outcome of one request of an UplinkTest.
    /// </summary>
    public class RequestCompleteEventArgs : EventArgs
    {
        public RequestCompleteEventArgs( bool success, Exception exception )
        {
            Success = success;
            Exception = exception;
        }

        public bool Success { get; }
        public Exception Exception { get; }
    }
}
