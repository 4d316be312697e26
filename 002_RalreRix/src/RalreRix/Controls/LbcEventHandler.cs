using System;

namespace RalreRix.Controls
{
	/// <summary>
	/// Events of the labelled boxes; the sender is the labelled box itself.
	/// </summary>
	public delegate void LbcEventHandler(object sender, EventArgs e);
}
