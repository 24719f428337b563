/*
 * Carries the outcome of ExecuteBody back to Command.Execute. The result code selects the
 * reaction, the message is the text a failure dialog shows, and for Error the exception is handed
 * to the error logger.
 */
using System;

namespace Temper.Commands
{
    public class CommandResult
    {
        private string m_message;
        private CommandResultEnum m_result;
        private Exception m_exception;

        /// <summary>
        /// Leaves Exception null.
        /// </summary>
        public CommandResult(CommandResultEnum result, string message)
        {
            m_result = result;
            m_message = message;
        }

        public CommandResult(CommandResultEnum result, string message, Exception ex)
        {
            m_result = result;
            m_message = message;
            m_exception = ex;
        }


        public string Message
        {
            get { return m_message; }
            set { m_message = value; }
        }

        public CommandResultEnum Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        public Exception Exception
        {
            get { return m_exception; }
            set { m_exception = value; }
        }
    }
}
