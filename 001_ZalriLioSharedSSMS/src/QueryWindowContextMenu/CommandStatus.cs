/*
 * Bit flags for a command's state, so values combine, e.g. Visible | Enabled = 3.
 */
using System;

namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    [Flags]
    public enum CommandStatus
    {
        None = 0,
        Visible = 1,
        Enabled = 2,
        Checked = 4
    }
}
