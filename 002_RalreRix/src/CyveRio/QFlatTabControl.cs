namespace CyveRio
{
	/// <summary>
	/// Flat tab control as the setup forms place it.
	/// </summary>
	public class QFlatTabControl : CyveRio.DsgControls.FlatTabControl
	{
		public QFlatTabControl()
		{
		}
	}
}
