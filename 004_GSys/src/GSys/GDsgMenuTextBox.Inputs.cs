using System;

namespace GSys
{
	public partial class GDsgMenuTextBox
	{
		/// <summary>
		/// Longest input the format masks (MenuFmt1/MenuFmt2) allow; no mask, no limit.
		/// </summary>
		private int GetMaxLength()
		{
			int l = Math.Max((_MenuFmt1 ?? "").Length, (_MenuFmt2 ?? "").Length);
			return l > 0 ? l : 32767;
		}

		/// <summary>
		/// Input is taken without surrounding blanks.
		/// </summary>
		private void FormatMenuInputs()
		{
			string t = Text.Trim();
			if (t != Text)
				Text = t;
		}

		/// <summary>
		/// The input fits the format masks.
		/// </summary>
		private bool CheckMenuInputs(string s)
		{
			return s != null && s.Length <= GetMaxLength();
		}
	}
}
