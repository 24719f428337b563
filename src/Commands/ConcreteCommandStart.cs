using System;
using System.Windows.Forms;
using Temper.Controller;
using Temper.ValneTix;

namespace Temper.Commands
{
    public class ConcreteCommandStart : CommandWithCheckerForIgnore
    {
        Scene receiver;
        #region implemented abstract members of Command

        public override bool CanExecute
        {
            get
            {
                return (base.CanExecute && receiver != null);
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
            // загрузка GUID из реестра
            Identification id = new Identification();
            id.CreateGuid();
            bool is_debug = DebugInfo.IsDebug;

            if (Program.CommandLineParams != null)
            {
                string prev = null;

                // prev holds the previous argument, and when it starts with "-" the current
                // argument is taken as its value. For example, "-open a.xyz" opens a.xyz. Matching
                // ignores case. An argument that follows a dash argument is never tested for
                // -HELP, so "-open -help" tries to open a file named "-help".
                foreach (var s in Program.CommandLineParams)
                {
                    if (!string.IsNullOrEmpty(prev) && prev.StartsWith("-"))
                    {
                        switch (prev.ToUpper())
                        {
                            case "-OPEN":
                                ConcreteCommandFileOpen cmd_open = new ConcreteCommandFileOpen();
                                cmd_open.BindParams(receiver, s);

                                // The nested command's outcome is not checked, so Start still
                                // reports OK when the file fails to open.
                                cmd_open.CreateCommandAndExecute();
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (s.ToUpper())
                        {
                            case "-HELP":
                                 MessageBox.Show("-OPEN <filename> Открыть файл при запуске" + Environment.NewLine + "-HELP Помощь по консольным командам", "Помощь по консольным командам");
                                break;

                        }
                    }

                    prev = s;
                }
            }

            return new CommandResult(CommandResultEnum.OK, "Start");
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
