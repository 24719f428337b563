/*
 * Keeps the undo history as a Stack<Command>, plus m_curPos, the number of commands at the top
 * that are currently undone, and m_curCom, the command the next undo applies to. Commands report
 * to it from Command.Execute and UnExecute. Undo and Redo pick commands by position and call
 * UnExecute or Execute on them, and those calls come back into the Register methods, which move
 * the position. StackChanged is raised whenever the history or the position changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Temper.Commands
{
    public class CommandsStack
    {
        /// <summary>
        /// Counts from the top of the stack, matching the order of Stack.ToArray, which lists the
        /// newest item first. It is -1 only before anything is registered and after a clear.
        /// </summary>
        private int m_curPos = -1;
        private Stack<Command> m_commands;
        private Command m_curCom;

        public event EventHandler StackChanged;

        public CommandsStack()
        {
            m_commands = new Stack<Command>();
        }


        public bool CanUndo
        {
            get
            {
                // With three commands and none undone, m_curPos is 0 and this is true. After three
                // undos, m_curPos is 3 and it turns false.
                return m_commands.Count > 0 && m_curPos < m_commands.Count;
            }
        }

        public bool CanRedo
        {
            get
            {
                return m_curPos>0;
            }
        }

        protected void OnStackChanged(object sender, EventArgs e)
        {
            if (StackChanged != null)
            {
                StackChanged(sender, e);
            }
        }

        internal void RegisterNewCommand(Command command)
        {
            // Each Register method and both Undo and Redo lock m_commands. Undo and Redo keep
            // holding it while the command calls back into these methods, which works because
            // Monitor locks are re-entrant on the same thread.
            lock (m_commands)
            {

                if (m_commands.Contains(command))
                {
                    throw new Exception("Command already exists in stack");
                }
                switch (command.SupportUnExecute)
                {
                    case Command.EUnExecuteType.Support:
                        // Undone commands above the current one are dropped before the push, so a
                        // new undoable command discards the redo history. For example, with
                        // m_curPos 2, two pops remove the two most recently undone commands.
                        if (m_curPos > 0)
                        {
                            for (int i = 0; i < m_curPos; i++)
                            {
                                m_commands.Pop();
                            }
                        }
                        m_curPos = 0;
                        m_curCom = command;
                        m_commands.Push(command);
                        OnStackChanged(this, EventArgs.Empty);
                        break;
                    case Command.EUnExecuteType.NotSupport:
                        // A command that cannot be undone invalidates everything before it, so the
                        // whole history is cleared.
                        m_curPos = -1;
                        m_curCom = null;
                        m_commands.Clear();
                        OnStackChanged(this, EventArgs.Empty);
                        break;
                    default:
                        throw new Exception("Unknown command.SupportUnExecute = '" + command.SupportUnExecute);

                    case Command.EUnExecuteType.Ignore:
                        break;
                }

            }
        }

        internal void RegisterUnDoCommand(Command command)
        {
            lock (m_commands)
            {
                if (!CanUndo)
                {
                    throw new Exception("CanUndo returned false");
                }
                if (m_curCom != command)
                {
                    throw new Exception("Cannot undo NOT current command");
                }
                if (command.SupportUnExecute != Command.EUnExecuteType.Support)
                {
                    throw new Exception("Command SupportUnExecute == " + command.SupportUnExecute);
                }
                // For example, with the stack C3, C2, C1 and C3 current, undoing C3 gives m_curPos
                // 1 and m_curCom C2. Undoing the last remaining command leaves m_curCom null.
                m_curPos++;
                if (m_curPos < m_commands.Count)
                {
                    m_curCom = m_commands.ToArray()[m_curPos];
                }
                else
                {
                    m_curCom = null;
                }
                OnStackChanged(this, EventArgs.Empty);
            }

        }

        internal void RegisterRedoCommand(Command command)
        {
            lock (m_commands)
            {
                if (command.SupportUnExecute != Command.EUnExecuteType.Support)
                {
                    return;
                }
                if (!m_commands.Contains(command))
                {
                    throw new Exception("Command not contains in stack");
                }
                if (!CanRedo)
                {
                    throw new Exception("CanRedo returned false");
                }
                // Redoing C3 from m_curPos 1 brings the position back to 0 and makes C3 current
                // again.
                m_curPos--;
                m_curCom = command;
                OnStackChanged(this, EventArgs.Empty);
            }
        }


        public void Undo()
        {
            Undo(1);
        }

        public void Undo(int level)
        {
            lock (m_commands)
            {
                if (!CanUndo)
                {
                    throw new Exception("Undo not availible now. Check CanUndo before call Undo");
                }
                // Only the commands not yet undone can be undone.
                if (m_commands.Count - m_curPos < level)
                {
                    throw new ArgumentException(string.Format("level must be less then m_Commands.Count-1. Level='%1' m_Commands.Count='%2'",
                      m_commands.Count, level));
                }

                for (int i = 0; i < level; i++)
                {
                    // ToArray is taken again on each pass because UnExecute has just advanced
                    // m_curPos through RegisterUnDoCommand.
                    Command c = m_commands.ToArray()[m_curPos];
                    c.UnExecute();
                }
            }
        }

        public void Redo()
        {
            Redo(1);
        }

        public void Redo(int level)
        {
            lock (m_commands)
            {
                if (!CanRedo)
                {
                    throw new Exception("Redo not availible now. Check CanRedo before call Redo");
                }
                // Only the undone commands can be redone.
                if (m_curPos < level)
                {
                    throw new ArgumentException(string.Format("level must be less then m_Commands.Count-1. Level='%1' m_Commands.Count='%2'",
                        m_commands.Count, level));
                }

                for (int i = 0; i < level; i++)
                {
                    Command c = m_commands.ToArray()[m_curPos - 1];
                    c.Execute();
                    // A failed Execute leaves m_curPos as it was; the redo stops there.
                    if (m_curCom != c) break;
                }
            }
        }

    }
}
