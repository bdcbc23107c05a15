/*
 * A named command with caption, tooltip, optional image and default bindings, whose Status reports
 * what it allows and whose Execute runs it.
 */
using JetBrains.Annotations;

namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    public interface ICommand
    {
        [NotNull]
        string Name { get; }

        CommandStatus Status { get; }

        void Execute(object parameter);

        [NotNull]
        string Caption { get; }

        [NotNull]
        string Tooltip { get; }

        object Image { get; }

        bool HasImage { get; }

        [NotNull]
        string[] DefaultBindings { get; }
    }
}
