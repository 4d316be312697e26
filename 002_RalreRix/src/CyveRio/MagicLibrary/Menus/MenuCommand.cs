/*
 * A menu entry as plain state (text, shortcut, checked, enabled, visible) with a Click event, plus
 * a typed collection of entries. Nothing here draws. A popup menu reads these properties when it
 * builds its items and calls PerformClick, which raises Click through the overridable OnClick. The
 * constructors chain, so each one sets the text, then the handler, then the shortcut.
 */
using System;
using System.Windows.Forms;
using CyveRio.MagicLibrary.Collections;

namespace CyveRio.MagicLibrary.Menus
{
	/// <summary>
	/// One entry of a popup menu; the text "-" makes a separator.
	/// </summary>
	public class MenuCommand
	{
		protected string _text;
		private Shortcut shortcut = Shortcut.None;
		private bool isChecked = false;
		private bool enabled = true;
		private bool visible = true;

		public event EventHandler Click;

		/// <summary>
		/// Constructor for subclasses; the text starts null.
		/// </summary>
		protected MenuCommand() : this(null)
		{
		}

		public MenuCommand(string text)
		{
			_text = text;
		}

		public MenuCommand(string text, EventHandler clickHandler) : this(text)
		{
			// A null handler is skipped, so no subscriber is added.
			if (clickHandler != null) Click += clickHandler;
		}

		public MenuCommand(string text, Shortcut shortcut, EventHandler clickHandler) : this(text, clickHandler)
		{
			this.shortcut = shortcut;
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public Shortcut Shortcut
		{
			get { return shortcut; }
			set { shortcut = value; }
		}

		public bool Checked
		{
			get { return isChecked; }
			set { isChecked = value; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public void PerformClick()
		{
			OnClick(EventArgs.Empty);
		}

		/// <summary>
		/// Subclasses can override this to act on a click; calling the base keeps Click raised.
		/// </summary>
		protected virtual void OnClick(EventArgs e)
		{
			if (Click != null) Click(this, e);
		}
	}

	/// <summary>
	/// Add returns the command it was given, so a caller can keep it in the same expression. The
	/// indexer uses as, so an item that is not a MenuCommand reads as null.
	/// </summary>
	public class MenuCommandCollection : CollectionWithEvents
	{
		public MenuCommand Add(MenuCommand value)
		{
			List.Add(value);
			return value;
		}

		public void AddRange(MenuCommand[] values)
		{
			foreach (MenuCommand mc in values)
				Add(mc);
		}

		public MenuCommand this[int index]
		{
			get { return List[index] as MenuCommand; }
		}
	}
}
