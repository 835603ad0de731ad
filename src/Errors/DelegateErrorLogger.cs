/*
 * Adapts any Action<string> into an error logger: the base class renders the report, and LogError
 * hands that finished text to the delegate.
 */
using System;

namespace Fentevan.Errors {
    public class DelegateErrorLogger : ErrorLogger {
        private readonly Action<string> _LogError;

        public DelegateErrorLogger(Action<string> logError) {
            this._LogError = logError;
        }
        
        protected override void LogError(string renderedError) {
            _LogError.Invoke(renderedError);
        }
    }
}
