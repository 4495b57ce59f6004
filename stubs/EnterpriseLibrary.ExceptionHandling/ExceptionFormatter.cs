// Stand-in for Enterprise Library's ExceptionFormatter: only the members the SmartClient calls.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// Writes a description of an exception and its inner exceptions.
    /// </summary>
    public abstract class ExceptionFormatter
    {
        protected ExceptionFormatter(Exception exception)
        {
            if (exception == null)
                throw new ArgumentNullException("exception");
            Exception = exception;
        }

        protected Exception Exception { get; private set; }

        public abstract void Format();
    }
}
