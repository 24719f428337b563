/*
 * Base for commands run against a CommandsStack. Execute calls the subclass's ExecuteBody and
 * turns any exception it throws into an Error result. On OK the command reports itself to the
 * stack: as a new command the first time, or every time if it does not support undo, and otherwise
 * as a redo. Errors are shown in a message box outside test mode and passed to the error logger.
 * UnExecute runs UnExecuteBody and then moves the stack's position back.
 */
using System;
using System.Windows.Forms;
using Temper.ValneTix;

namespace Temper.Commands
{
    public abstract class Command : IComparable
    {
        public enum EUnExecuteType
        {
            Support, NotSupport, Ignore
        }

        protected CommandsStack Stack = null;

        /// <summary>
        /// Set after the first OK run. It separates a later Execute of an undoable command, which
        /// the stack treats as a redo, from a first run.
        /// </summary>
        private bool m_beenExecuted = false;

        public abstract EUnExecuteType SupportUnExecute
        { get; }

        private bool m_isExecuting = false;
        public bool IsExecuting
        {
            get
            {
                return m_isExecuting;
            }
        }

        public void Execute()
        {
            if (Stack == null)
            {
                throw new Exception("Stack cannot be null");
            }

            m_isExecuting = true;
            CommandResult res = null;
            try
            {
                res = ExecuteBody();
            }
            catch (Exception ex)
            {
                res = new CommandResult(CommandResultEnum.Error, "Ошибка при выполнении команды " + this.ToString(),ex);
            }

            m_isExecuting = false;


            if (res.Result == CommandResultEnum.OK)
            {
                if (m_beenExecuted && SupportUnExecute == EUnExecuteType.Support)
                {
                    Stack.RegisterRedoCommand(this);
                }
                else
                {
                    Stack.RegisterNewCommand(this);
                    m_beenExecuted = true;
                }
            }
            else
                if (res.Result == CommandResultEnum.Error)
                {
                    if (!TestInfo.IsTest)
                    MessageBox.Show(res.Message,"Комманда не выполнена");
                    ExceptionLoger.RegisterError(res.Exception);
                }
                else
                    if (res.Result == CommandResultEnum.Unknown)
                    {
                        MessageBox.Show(res.Message, "Комманда не выполнена по неизвестной причине");
                    }
        }

        public void UnExecute()
        {
            UnExecuteBody();
            Stack.RegisterUnDoCommand(this);
        }

        protected abstract CommandResult ExecuteBody();

        protected abstract void UnExecuteBody();

        //явная реализация, чтоб не выделяться в метод базового класса
        int IComparable.CompareTo(object obj)
        {
            // Being explicit, this is reached only through an IComparable reference. The ordering
            // uses the hash codes alone, the other command's minus this one's, so no field of the
            // command takes part.
            return ((Command)obj).GetHashCode() - this.GetHashCode();
        }
    }
}
