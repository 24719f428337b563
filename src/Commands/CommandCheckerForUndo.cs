/*
 * Checker that builds a new command through CreateCommand on each call and runs it only when
 * CanExecute holds.
 */
namespace Temper.Commands
{
    public abstract class CommandCheckerForUndo : ICommandChecker
    {
        public abstract bool CanExecute { get; }

        public bool CreateCommandAndExecute()
        {
            if (CanExecute)
            {
                CreateCommand().Execute();
                return true;
            }
            return false;
        }

        public abstract Command CreateCommand();
    }
}
