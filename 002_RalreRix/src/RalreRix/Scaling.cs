namespace RalreRix
{
	public sealed class Scaling
	{
		//PUBLIC FIELDS
		//the size (in tenths of an inch) to display on-screen for a Height or
		//Width, where the value of the Height or Width is 100 Height units
		public static readonly float ScreenScale = 3.937008F; // 100/254 * 10 
		//MaxScale and MinScale constants
		public static readonly double DefaultMaxScale = 8; //8x
		/// <summary>
		/// Zoom runs from one eighth up to eight times.
		/// </summary>
		public static readonly  double DefaultMinScale = 0.125; //1/8x

		//PRIVATE - suppress default constructor to suppress factory usage
		private Scaling()
		{
		}

	}
}
