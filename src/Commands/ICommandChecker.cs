/*
 * Contract for checking, creating and running a command in one place.
 */
namespace Temper.Commands
{
    public interface ICommandChecker
    {
        bool CanExecute
        {
            get;
        }

        Command CreateCommand();

        bool CreateCommandAndExecute();
    }
}
