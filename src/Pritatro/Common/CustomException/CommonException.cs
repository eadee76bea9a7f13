using System;

namespace Pritatro.Common.CustomException
{
    /// <summary>
    /// The kinds of failure that a CommonException reports.
    /// </summary>
    public enum CommonErrorCode
    {
        /// <summary>
        /// A file could not be read or written.
        /// </summary>
        FileIOError,

        /// <summary>
        /// A check before the operation refused it.
        /// </summary>
        EXCEPTION_FROM_PREPROCESS_LOGIC
    }

    /// <summary>
    /// A failure with its kind and a message for the user.
    /// </summary>
    public class CommonException : Exception
    {
        /// <summary>
        /// Keeps the kind of failure with the message.
        /// </summary>
        public CommonException(CommonErrorCode errorCode, string message) : base(message)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// The kind of failure.
        /// </summary>
        public CommonErrorCode ErrorCode { get; private set; }
    }
}
