using System;
using System.Globalization;

namespace Drareno.PlotControls.Data
{
    /// <summary>
    /// Formatting and angle helpers
    /// </summary>
    internal class Utils
    {
        private static readonly double DEG2RAD = 0.017453292519943295;

        /// <summary>
        /// Format value with fixed number of digits using invariant culture
        /// </summary>
        /// <param name="val">Value to format</param>
        /// <param name="digits">Number of decimal digits</param>
        /// <returns>Formatted value</returns>
        public static string Format(double val, int digits)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            string fmt = "{0:F" + digits + "}";
            return string.Format(ci, fmt, val);
        }

        /// <summary>
        /// Normalize angle to range [0, 360)
        /// </summary>
        /// <param name="phi">Angle in degrees</param>
        /// <returns>Normalized angle</returns>
        public static float NormAngle(float phi)
        {
            // Example: -30 becomes 330 and 725 becomes 5; values already in range are returned as
            // they are.
            if (phi < 0d || phi >= 360d)
                return (float)(phi - 360d * Math.Floor(phi / 360d));
            return phi;
        }

        /// <summary>
        /// Cosine of angle in degrees
        /// </summary>
        public static double CosD(double deg)
        {
            return Math.Cos(deg * DEG2RAD);
        }

        /// <summary>
        /// Sine of angle in degrees
        /// </summary>
        public static double SinD(double deg)
        {
            return Math.Sin(deg * DEG2RAD);
        }
    }
}
