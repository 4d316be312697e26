/*
 * Enumerations for a tool's alignability and its kind of sensor.
 */
namespace CyveRio
{
    public enum AlignableType { Alignable, Unalignable};
    public enum SensorType { None, External, CalibrationRod, CalibrationSphere, AlignmentRod, AlignmentSphere };
}
