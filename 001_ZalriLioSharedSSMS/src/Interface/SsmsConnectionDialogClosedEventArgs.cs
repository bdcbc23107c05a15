/*
 * Carries the DialogResult of a closed connection dialog to event handlers as a value fixed at
 * construction.
 */
using System;
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.Interface
{
	public class SsmsConnectionDialogClosedEventArgs : EventArgs
	{
		private readonly DialogResult m_DialogResult;

		public SsmsConnectionDialogClosedEventArgs(DialogResult dialogResult)
		{
			m_DialogResult = dialogResult;
		}

		public DialogResult DialogResult
		{
			get
			{
				return m_DialogResult;
			}
		}
	}
}
