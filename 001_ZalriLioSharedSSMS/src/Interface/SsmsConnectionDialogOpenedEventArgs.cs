/*
 * Carries the control of an opened connection dialog to event handlers; the reference is fixed at
 * construction.
 */
using System;
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.Interface
{
	public class SsmsConnectionDialogOpenedEventArgs : EventArgs
	{
		private readonly Control m_Control;

		public SsmsConnectionDialogOpenedEventArgs(
			Control control)
		{
			m_Control = control;
		}

		public Control Control
		{
			get
			{
				return m_Control;
			}
		}
	}
}
