/*
 * A command that is always visible and enabled, with no image and no default key bindings. Execute
 * ignores its parameter and opens the connection dialog against the DTE given at construction.
 */
using EnvDTE80;
using ZalriLio.SharedSSMS.QueryWindowContextMenu;

namespace ZalriLio.SharedSSMS.Example
{
	/// <summary>
	/// Shows the connect dialog; Object Explorer connects to the server chosen.
	/// </summary>
	public class ConnectCommand : ICommand
	{
		/// <summary>
		/// Name returns this same constant, and Program passes it to both menu builders, so the
		/// registered name and the menu entries stay in step.
		/// </summary>
		public const string c_Name = "Connect";
		private readonly DTE2 m_Dte;

		public ConnectCommand(DTE2 dte)
		{
			m_Dte = dte;
		}

		public string Name
		{
			get { return c_Name; }
		}

		public CommandStatus Status
		{
			get { return CommandStatus.Visible | CommandStatus.Enabled; }
		}

		public void Execute(object parameter)
		{
			ConnectionManager.ShowConnectionDialog(m_Dte);
		}

		public string Caption
		{
			get { return "Connect to Server..."; }
		}

		public string Tooltip
		{
			get { return "Connects Object Explorer to a server"; }
		}

		public object Image
		{
			get { return null; }
		}

		public bool HasImage
		{
			get { return false; }
		}

		public string[] DefaultBindings
		{
			get { return new string[0]; }
		}
	}
}
