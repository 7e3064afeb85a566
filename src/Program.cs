/*
 * Starts the application by running the main window's message loop.
 */
using System;
using System.Windows.Forms;

namespace Lanlevia.Insidenet.QuickLink
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new frmMain());
		}
	}
}
