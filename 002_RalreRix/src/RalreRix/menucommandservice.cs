using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

using CyveRio.Common;
using CyveRio.MagicLibrary.Menus;

namespace RalreRix
{
	/// <summary>
	/// Provides a menucommand to the components.
	/// </summary>
	public class MenuCommandService : System.ComponentModel.Design.IMenuCommandService
	{
		/// <summary>
		/// Host of this designer.
		/// </summary>
		private System.ComponentModel.Design.IDesignerHost host;
		/// <summary>
		/// MenuCommand list of this menu.
		/// </summary>
		private ArrayList	commands		= new ArrayList();
		/// <summary>
		/// Verb list.
		/// </summary>
		private ArrayList	verbs			= new ArrayList();
		/// <summary>
		/// Verb items of the last shown popupmenu, mapped to their verb.
		/// </summary>
		private Hashtable	verbItems		= new Hashtable();
		
		/// <summary>
		/// Makes this designer.
		/// </summary>
		/// <param name="host">Host attached to this designer.</param>
		public MenuCommandService(System.ComponentModel.Design.IDesignerHost host)
		{
			this.host		= host;
		}

		/// <summary>
		/// Adds a command.
		/// </summary>
		/// <param name="command">Command to add.</param>
		public void AddCommand(System.ComponentModel.Design.MenuCommand command )
		{
			// Commands are unique by CommandID, compared with ==. FindCommand also searches the
			// current verbs, so an ID that a verb already uses is not added either.
			if(FindCommand(command.CommandID) == null)
			{
				commands.Add( command );
			}
		}

		/// <summary>
		/// Remove a command.
		/// </summary>
		/// <param name="command">Command to remove.</param>
		public void RemoveCommand(System.ComponentModel.Design.MenuCommand command )
		{
			if(commands != null)
			{
				commands.Remove( command );
			}
		}

		/// <summary>
		/// Adds a verb.
		/// </summary>
		/// <param name="verb">Verb to add.</param>
		public void AddVerb(System.ComponentModel.Design.DesignerVerb verb)
		{
			if (verbs == null)
			{
				verbs = new ArrayList();
			}
			// Unlike AddCommand there is no duplicate check, so the same verb added twice is
			// listed twice.
			verbs.Add(verb);
		}

		/// <summary>
		/// Removes a verb.
		/// </summary>
		/// <param name="verb">Verb to remove</param>
		public void RemoveVerb(System.ComponentModel.Design.DesignerVerb verb)
		{
			if(verbs != null)
			{
				verbs.Remove(verb);
			}
		}

		/// <summary>
		/// Find the command.
		/// </summary>
		/// <param name="commandID">ID of the command to find.</param>
		/// <returns>Command if found, else null</returns>
		public System.ComponentModel.Design.MenuCommand FindCommand(System.ComponentModel.Design.CommandID commandID)
		{
			foreach(System.ComponentModel.Design.MenuCommand command in commands)
			{
				if((command.CommandID==commandID)) 
				{
					return command;
				}
			}
			// Verbs is rebuilt from the current selection, so verbs are found only while exactly
			// one component is selected.
			foreach(System.ComponentModel.Design.DesignerVerb verb in this.Verbs)
			{
				if(verb.CommandID==commandID) 
				{
					return verb;
				}
			}
			return null;
		}

		/// <summary>
		/// Invokes a global command
		/// </summary>
		/// <param name="commandID">ID of the command to invoke</param>
		/// <returns>true if invoked, else false</returns>
		public bool GlobalInvoke(System.ComponentModel.Design.CommandID commandID)
		{
			System.ComponentModel.Design.MenuCommand command = FindCommand(commandID);
			if (command == null)
			{
				return false;
			}
			// Exceptions thrown by the command pass through to the caller. false means only that
			// no command was found.
			command.Invoke();
			return true;
		}

		/// <summary>
		/// Show this popupmenu at point x,y.
		/// </summary>
		/// <param name="menuID">Command id.</param>
		/// <param name="x">X-position of popupmenu.</param>
		/// <param name="y">Y-position of popupmenu.</param>
		public void ShowContextMenu(System.ComponentModel.Design.CommandID menuID, int x, int y)
		{
			PopupMenu popup = new PopupMenu();
			popup.Style = VisualStyle.IDE;			
			ArrayList ml = new ArrayList();
			verbItems.Clear();
			// Verbs come first, followed by a separator, and the separator is added only when at
			// least one verb exists.
			if(Verbs.Count > 0) 
			{
				foreach(System.ComponentModel.Design.DesignerVerb verb in Verbs) 
				{
					ContextMenuCommand item = new ContextMenuCommand(verb);
					item.Click += new EventHandler(menuItem_Click );
					verbItems[item] = verb;
					ml.Add(item);
				}
				
				ContextMenuCommand itemsep = new ContextMenuCommand("-");
				ml.Add(itemsep);
			}
			foreach (System.ComponentModel.Design.MenuCommand command in commands)
			{
				// Hidden or disabled commands are left out, and so are commands without a standard
				// name.
				if(command.Visible && command.Enabled && ContextMenuCommand.GetStandardCommandName(command) != null)
				{
					ContextMenuCommand item = new ContextMenuCommand(command);
					item.Shortcut = ContextMenuCommand.GetShortcut(command);
					item.Click += new EventHandler(menuItem_Click);
					ml.Add(item);
				}
			}
			
			if(popup != null) 
			{				
				// Every entry in ml must be assignable to CyveRio.MagicLibrary.Menus.MenuCommand, or ToArray
				// throws.
				popup.MenuCommands.AddRange((CyveRio.MagicLibrary.Menus.MenuCommand[])ml.ToArray(typeof(CyveRio.MagicLibrary.Menus.MenuCommand)));				
				popup.TrackPopup(new Point(x,y));
			}
		}
		
		/// <summary>
		/// Get the verbscollection for this designer
		/// </summary>
		public System.ComponentModel.Design.DesignerVerbCollection Verbs
		{
			get 
			{
				// A new collection is built on every get. The list is empty unless exactly one
				// component is selected.
				DesignerVerbCollection list = new DesignerVerbCollection();
				System.ComponentModel.Design.ISelectionService sel = (System.ComponentModel.Design.ISelectionService) host.GetService(typeof(ISelectionService));
				if((sel != null) && (sel.SelectionCount==1)) 
				{
					// The cast yields null when the selected object is not a Component, so no
					// designer verbs are added.
					IComponent comp = sel.PrimarySelection as Component;
					if (comp != null)
					{
						System.ComponentModel.Design.IDesigner des = host.GetDesigner(comp);
						if(des != null)
							list.AddRange(des.Verbs);
					}
					// The verbs registered on this service are offered only when the root
					// component is the selection. They follow that component's designer verbs.
					if(comp == host.RootComponent)
						list.AddRange((System.ComponentModel.Design.DesignerVerb[])verbs.ToArray(typeof(System.ComponentModel.Design.DesignerVerb)));
				}
				return list;
			}
		}

		/// <summary>
		/// Build a contextmenu and return it.
		/// </summary>
		/// <returns>ContextMenu for this designer.</returns>
		public System.Windows.Forms.ContextMenu GetContextMenu()
		{
			System.Windows.Forms.ContextMenu cm = new System.Windows.Forms.ContextMenu();
			foreach (System.ComponentModel.Design.MenuCommand command in commands) 
			{
				if(!command.Visible || !command.Enabled)
					continue;

				System.Windows.Forms.Shortcut s = ContextMenuCommand.GetShortcut(command);
				// The click handler maps a plain MenuItem back to its command through its
				// Shortcut, so commands without one are skipped.
				if (s== System.Windows.Forms.Shortcut.None)
					continue;
				
				System.Windows.Forms.MenuItem item = new System.Windows.Forms.MenuItem(ContextMenuCommand.GetStandardCommandName(command), new EventHandler(menuItem_Click), s);
				cm.MenuItems.Add(item);
			}
			return cm;
		}

		/// <summary>
		/// Handles Click event.
		/// </summary>
		/// <param name="sender">Object which fires event.</param>
		/// <param name="e">Arguments for this event.</param>
		private void menuItem_Click(object sender, System.EventArgs e)
		{
			// Verb items from ShowContextMenu map to their verb, other items carry their CommandID.
			// Items from GetContextMenu are resolved by shortcut below.
			ContextMenuCommand ccmcmd = sender as ContextMenuCommand;
			if(ccmcmd != null)
			{
				System.ComponentModel.Design.DesignerVerb clicked = verbItems[ccmcmd] as System.ComponentModel.Design.DesignerVerb;
				if(clicked != null)
				{
					clicked.Invoke();
					return;
				}
				this.GlobalInvoke(ccmcmd.CommandID);
				return;
			}
			
			System.Windows.Forms.MenuItem mi = sender as System.Windows.Forms.MenuItem;
			if(mi!=null) 
			{
				CommandID id = ContextMenuCommand.GetCommand(mi.Shortcut);
				if(id != null) 
				{
					GlobalInvoke(id);
					return;
				}
			}
			else
			{
				//Error message.
				MessageBox.Show("Verschissen!");
			}
		}
	}
}
