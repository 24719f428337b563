/*
 * Closes the loaded construction by clearing the Scene's Construction reference, which is the only
 * state it changes. CanExecute reads receiver without a null test, so BindParams must run first,
 * and it also needs a construction to be loaded. The close cannot be undone.
 */
using System;
using GRV11;
using System.Windows.Forms;
using Temper.Controller;
using System.Drawing.Imaging;

namespace Temper.Commands
{
    public class ConcreteCommandClose : CommandWithCheckerForIgnore
    {
        Scene receiver;

        #region implemented abstract members of Command

        public override bool CanExecute
        {
            get
            {
                return base.CanExecute && receiver.Construction != null;
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get
            {
                // The cleared construction is not kept anywhere, so there is nothing to restore.
                return EUnExecuteType.NotSupport;
            }
        }

        protected override CommandResult ExecuteBody()
        {
            receiver.Construction = null;
            return new CommandResult(CommandResultEnum.OK, "Close");

        }

        #endregion

        #region Command Constructor arguments

        public void BindParams(Scene receiver)
        {
            if (receiver == null)
            { throw new ArgumentNullException("receiver"); }
            this.receiver = receiver;
            // Stack инициализируется Scene.MainCS
            Stack = receiver.MainCS;
        }

        #endregion


    }
}
