using System;

namespace Temper.ValneTix
{
    /// <summary>
    /// Your good style exception.
    /// </summary>
    public class BaseEcxeption : Exception
    {
        /// <summary>
        /// Real message.
        /// </summary>
        protected string m_RealMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseEcxeption"/> class.
        /// </summary>
        /// <param name="Message">Message</param>
        public BaseEcxeption(string Message) : base(Message)
        {
            // The text is kept apart from the base message so that Message and BaseMessage return
            // exactly what the caller passed.
            m_RealMessage = Message;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseEcxeption"/> class.
        /// </summary>
        /// <param name="e">Inner exception</param>
        public BaseEcxeption(Exception e) : base("empty", e)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseEcxeption"/> class.
        /// </summary>
        /// <param name="Message">Message</param>
        /// <param name="e">Inner exception</param>
        public BaseEcxeption(string Message, Exception e)
            : base(Message, e)
        {
            m_RealMessage = Message;
        }
        /// <summary>
        /// Gets exception's real message
        /// </summary>
        public string BaseMessage
        {
            get { return m_RealMessage; }
        }
        /// <summary>
        /// Gets exception's real message, or the inner exception's when it was given none
        /// </summary>
        public override string Message
        {
            get
            {
                return m_RealMessage ?? InnerException.Message;
            }
        }
        /// <summary>
        /// Generates full message for exception with inner exceptions
        /// </summary>
        /// <param name="e">Top exception</param>
        /// <returns>Full messsage</returns>
        static public string GenerateFullMessage(Exception e)
        {
            string result = "";
            try
            {
                // Walks the InnerException chain from the top exception down, adding one block of
                // type, message and target site per level.
                while (e != null)
                {
                    result += Environment.NewLine;
                    result += "Exception Type = '" + e.GetType().ToString() + "'" + Environment.NewLine;
                    result += "Message = '";
                    // BaseMessage is used for this type so the stored text is shown as given, null
                    // included.
                    if (e is BaseEcxeption) result += ((BaseEcxeption)e).BaseMessage;
                    else result += e.Message;
                    result += "'" + Environment.NewLine;

                    string classname = null;
                    if (e.TargetSite != null)
                    {
                        // TargetSite text starts with the return type and a space; the declaring
                        // type is inserted between that prefix and the member signature.
                        classname = e.TargetSite.ToString().Substring(0, e.TargetSite.ToString().IndexOf(" "));
                        classname += " " + e.TargetSite.DeclaringType.ToString() +
                            "." + e.TargetSite.ToString().Substring(classname.Length + 1);
                    }
                    else
                        classname = "Unknown";

                    result += "TargetSite = '" + classname + "'" + Environment.NewLine;
                    e = e.InnerException;
                }
            }
            catch { }
            // Trim drops the leading newline added before the first block.
            return result.Trim();
        }
    }
}
