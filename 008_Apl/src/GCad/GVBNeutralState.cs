
namespace GCad
{
	/// <summary>
	///  Worker state that switches the viewer's selection off while it is
	///  active and restores the previous selection mode afterwards.
	/// </summary>
	public class GVBNeutralState : GVBWorker
	{
		protected int _mode;
		
		public GVBNeutralState(GQBaseViewBox cvb)
			: base(cvb)
		{
		}

		/// <summary>
		///  OnActivate - Called when an attached state becomes activated.
		/// </summary>
		public override void OnActivate()
		{
			// The previous mode is saved so OnDeActivate can restore it; -1 turns selection off.
			_mode = Viewer.SelectionMode;
			Viewer.SelectionMode = -1;
		}

		/// <summary>
		///  OnDeActivate - Called when a state that was attached
		///  is being removed from the list.
		/// </summary>
        /// <returns> true to permit removal, false to deny. </returns>
        public override bool OnDeActivate()
        {
            // Restores whatever mode was active when this state was entered.
            Viewer.SelectionMode = _mode;
            return true;
        }

		/// <summary>
		///  OnLastDeActivate - Called before OnDeactivate if this
		///  is the only state remaining in the attached states list.
		/// </summary>
		/// <returns> true to permit removal, false to deny. </returns>
		public override bool OnLastDeActivate()
		{
			return true;
		}
	}
}
