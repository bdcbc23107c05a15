/*
 * Shows an image on a command bar button by wrapping it as an OLE picture.
 */
using System.Drawing;
using Microsoft.VisualStudio.CommandBars;

namespace ZalriLio.SharedSSMS.Commands
{
	public static class IconUtils
	{
		public static void SetControlPicture(CommandBarButton button, Image image)
		{
			button.Picture = new ImagePicture(image);
		}
	}
}
