using System;
using System.Windows.Forms;
using Drareno.Services;
using ValteTec;

namespace Apl
{
	/// <summary>
	/// The program's start. So far it runs the service registrators found in the program folder
	/// and lets the user choose the measuring environment; the main window does not follow yet.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			// The first request gathers the builders of every IServiceRegistrator in the program
			// folder; the alignable service builds its dialogs here, on the UI thread.
			ServiceUtil.GetAlignableService();
			using (StartForm startForm = new StartForm(new GMachineResolver()))
			{
				// Cancel gives no environment name and ends the program; with a name the start
				// ends too for now.
				startForm.ShowDialog();
			}
			return 0;
		}
	}
}
