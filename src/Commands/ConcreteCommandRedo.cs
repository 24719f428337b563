/*
 * Re-applies the most recently undone step of the bound CommandsStack. CanExecute adds the stack's
 * CanRedo to the base check, so BindParams must set Stack before the command is queried. The
 * command itself is marked Ignore for undo.
 */
using System;

namespace Temper.Commands
{
    public class ConcreteCommandRedo : CommandWithCheckerForIgnore
    {
        #region implemented abstract members of Command

        public override bool CanExecute
        {
            get
            {
                return base.CanExecute && Stack.CanRedo;
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get
            {
                return EUnExecuteType.Ignore;
            }
        }

        protected override CommandResult ExecuteBody()
        {
            // The redo work is done entirely by the stack.
            Stack.Redo();

            return new CommandResult(CommandResultEnum.OK, "Undo");
        }

        #endregion

        #region Command Constructor arguments

        public void BindParams(CommandsStack receiver)
        {
            if (receiver == null)
            { throw new ArgumentNullException("receiver"); }


            Stack = receiver;
        }

        #endregion


    }
}
