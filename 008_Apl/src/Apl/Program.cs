using System;
using System.Windows.Forms;
using Drareno.Services;
using ValteTec;

namespace Apl
{
	/// <summary>
	/// The program's start: it runs the service registrators found in the program folder, lets
	/// the user choose the measuring environment and hands on to the kernel, which opens the main
	/// window.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			// The first request gathers the builders of every IServiceRegistrator in the program
			// folder; the alignable service builds its dialogs here, on the UI thread.
			ServiceUtil.GetAlignableService();
			string env;
			using (StartForm startForm = new StartForm(new GMachineResolver()))
			{
				// Cancel gives no environment name and ends the program.
				startForm.ShowDialog();
				env = startForm.SelectedEnvName;
			}
			return string.IsNullOrEmpty(env) ? 0 : KernelStart.Run("Apl");
		}
	}
}
