/*
 * Registers commands, then checks, removes or runs them by name; unregistering hands back an
 * ICommand.
 */
namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    public interface ICommandRegistrar
    {
        bool IsRegisteredCommand(string commandName);

        void RegisterCommand(ICommand command);

        ICommand UnregisterCommand(string commandName);

        bool ExecuteCommand(string commandName);
    }
}
