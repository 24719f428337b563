/*
 * Closes the application window. It closes and disposes the first open MainForm, or every open
 * form when no MainForm is found. BindParams only needs the CommandsStack, CanExecute is the base
 * check alone, and the step cannot be undone.
 */
using System;
using System.Windows.Forms;

namespace Temper.Commands
{
    public class ConcreteCommandQuit : CommandWithCheckerForIgnore
    {
        #region implemented abstract members of Command

        public override bool CanExecute
        {
            get
            {
                return base.CanExecute;
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get
            {
                return EUnExecuteType.NotSupport;
            }
        }

        protected override CommandResult ExecuteBody()
        {
            MainForm fm = null;
            // Forms are searched in OpenForms order, and the search stops at the first MainForm.
            foreach (Form form in Application.OpenForms)
            {
                if (form is MainForm)
                {
                    fm = (MainForm)form;
                    break;
                }
            }
            if (fm != null)
            {
                fm.Close();
                fm.Dispose();
            }
            else
            {
                // A copy is walked, since closing a form removes it from OpenForms.
                foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                {
                    form.Close();
                    form.Dispose();
                }
            }

            // OK is returned even when no form was open at all.
            return new CommandResult(CommandResultEnum.OK, "Quit");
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
