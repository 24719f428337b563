namespace Temper.Commands
{
    /// <summary>
    /// Callers can test CanExecute before creating a command, avoiding building one that cannot
    /// run.
    /// </summary>
    public interface ICommandChecker
    {
        bool CanExecute { get; }
        Command CreateCommand();
        bool CreateCommandAndExecute();
    }
}
