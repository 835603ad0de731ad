using System;
using System.Collections.Generic;
using System.IO;

namespace Fentevan.Errors {
    public abstract class ErrorLogger {
        public static ErrorLogger Instance { get; set; }

        /// <summary>
        ///     Gets the reference number to use in the message header.
        /// </summary>
        protected virtual string GetReferenceNumber() {
            // Fractional seconds, then seconds, then minutes of UTC time, e.g. 12:34:56.78 gives
            // "785634". It is six digits that repeat every hour, so it is not unique.
            return DateTime.UtcNow.ToString("ffssmm");
        }

        /// <summary>
        ///     Determines if a key should be rendered when writing out the detail report.
        /// </summary>
        protected virtual bool IsKeyRenderable(string key) {
            // Keys with this prefix are skipped; the match is case-sensitive.
            if (key.StartsWith("ALL", StringComparison.InvariantCulture)) return false;
            // blacklist any key that might hold sensitive information
            if (key.IndexOf("cardno", StringComparison.InvariantCultureIgnoreCase) != -1 ||
                key.IndexOf("cardnumber", StringComparison.InvariantCultureIgnoreCase) != -1 ||
                key.IndexOf("creditcard", StringComparison.InvariantCultureIgnoreCase) != -1 ||
                key.IndexOf("password", StringComparison.InvariantCultureIgnoreCase) != -1) return false;

            return true;
        }

        /// <summary>
        ///     Writes out an individual key/value pair from the request data.
        /// </summary>
        protected virtual void RenderDataItem(TextWriter output, string key, string value) {
            output.WriteLine("\t{0}: {1}", key, value);
        }

        /// <summary>
        ///     Renders the detailed error message.
        /// </summary>
        protected virtual string RenderException(Exception exception, string reference, string message = null, IDictionary<string, string> requestData = null) {
            var builder = new StringWriter();
            builder.WriteLine("An error occurred while processing a request (ref #{0}).", reference);

            if (message != null) {
                builder.WriteLine("Message: {0}", message);
            }

            // The exception's ToString includes its stack trace and inner exceptions.
            builder.WriteLine("Exception: {0}", exception);

            if (requestData != null) {
                builder.WriteLine("Request Data:");
                foreach (var pair in requestData) {
                    if (!IsKeyRenderable(pair.Key)) continue;
                    RenderDataItem(builder, pair.Key, pair.Value);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        ///     Logs an error
        /// </summary>
        public static string LogError(Exception exception, string message = null, IDictionary<string, string> requestData = null) {
            // The single-instance overload needs Instance to be set before any call.
            if(Instance == null)
                throw new NotSupportedException("LogError calls without a ErrorLogger are only supported when ErrorLogger is running in single-instance mode. Set ErrorLogger.Instance to an object of type ErrorLogger to use single-instance mode.");
            return LogError(Instance, exception, message, requestData);
        }

        /// <summary>
        ///     Logs an error
        /// </summary>
        public static string LogError(ErrorLogger logger, Exception exception, string message, IDictionary<string, string> requestData) {
            // The same reference goes into the report and back to the caller, so an error shown to
            // a user can be matched to its log entry.
            var reference = logger.GetReferenceNumber();
            var renderedError = logger.RenderException(exception, reference, message, requestData);
            logger.LogError(renderedError);
            return reference;
        }

        protected abstract void LogError(string renderedError);
    }
}
