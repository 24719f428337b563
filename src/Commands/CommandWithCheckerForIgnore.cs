/*
 * Base for commands that act as their own checker. CreateCommand hands back the same instance,
 * CanExecute requires a bound stack, and CreateCommandAndExecute runs the command only when that
 * check passes.
 */
using System;
using System.Collections.Generic;
using Temper.ValneTix;

namespace Temper.Commands
{
    public abstract class CommandWithCheckerForIgnore : Command, ICommandChecker
    {
        public virtual bool CanExecute
        {
            get
            {
                return Stack != null;
            }
        }

        public Command CreateCommand()
        {
            return this;
        }

        public bool CreateCommandAndExecute()
        {
            try
            {
                if (CanExecute)
                {
                    CreateCommand().Execute();
                    return true;
                }
                return false;
            }
            catch (Exception er)
            {
                throw new BaseEcxeption(er);
            }
        }

        /// <summary>
        /// Sealed and throwing, so no subclass can be undone through the stack.
        /// </summary>
        protected sealed override void UnExecuteBody()
        {
            throw new NotImplementedException("CommandWithCheckerForIgnore cannot run UnExecuteBody");
        }

    }
}
