/*
 * A command registrar that also exposes a Prefix and looks up the matching DTE command, creating
 * it when missing by default.
 */
using EnvDTE;
using JetBrains.Annotations;

namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    public interface IVSCommandSource : ICommandRegistrar
    {
        string Prefix { get; }

        [CanBeNull]
        Command GetDteCommand([NotNull] string commandName, CreateMode createMode = CreateMode.CreateIfNotPresent);
    }
}
