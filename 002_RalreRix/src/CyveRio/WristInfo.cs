namespace CyveRio
{
	/// <summary>
	/// Range and step of the two wrist angles A and B, in degrees (a single position until set).
	/// </summary>
	public class WristInfo
	{
		private double minAAngle = 0;
		private double maxAAngle = 0;
		private double stepAAngle = 1;
		private double minBAngle = 0;
		private double maxBAngle = 0;
		private double stepBAngle = 1;

		public double MinAAngle { get { return minAAngle; } set { minAAngle = value; } }
		public double MaxAAngle { get { return maxAAngle; } set { maxAAngle = value; } }
		public double StepAAngle { get { return stepAAngle; } set { stepAAngle = value; } }
		public double MinBAngle { get { return minBAngle; } set { minBAngle = value; } }
		public double MaxBAngle { get { return maxBAngle; } set { maxBAngle = value; } }
		public double StepBAngle { get { return stepBAngle; } set { stepBAngle = value; } }
	}
}
