
namespace GCad
{
	/// <summary>
	/// Neutral state that keeps the current selection mode but disables
	/// a tool select mode while active.
	/// </summary>
	public class GVBNoSelection : GVBNeutralState
	{
		public GVBNoSelection(GQBaseViewBox cvb)
			: base(cvb)
		{
		}

		/// <summary>
		///  OnActivate - Called when an attached state becomes activated.
		/// </summary>
		public override void OnActivate()
		{
			int mode;

			mode = Viewer.SelectionMode;
			_mode = mode;
			// Only modes 0 to 99 are shifted; negative modes and those already 100 or more stay
			// unchanged, and OnDeActivate restores the saved value.
			if ((mode >= 0) &&
				(mode < 100))
			{
				// add 100 to deactivate a tool select mode
				Viewer.SelectionMode = (mode + 
					100);
			}
		}
	}
}
