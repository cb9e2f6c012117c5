/*
 * Converts between polar coordinates, with angles in degrees, and rectangular X/Y coordinates,
 * with float and double overloads.
 */
using System;

namespace BelteVio
{
    /// <summary>
    /// Adapted from https://stackoverflow.com/questions/2802832/conversion-from-rectangular-to-polar-in-c-sharp
    /// </summary>
    public static class Vector
    {
        public static void PolarToRectangular(double Angle, double Magnitude, out double X, out double Y)
        {
            // Converts degrees to radians because Math.Cos and Math.Sin take radians; for example,
            // Angle 90 and Magnitude 2 give X near 0 and Y equal to 2.
            double conversion = Math.PI / 180;

            X = Magnitude * Math.Cos(Angle * conversion);
            Y = Magnitude * Math.Sin(Angle * conversion);
        }
        public static void PolarToRectangular(float Angle, float Magnitude, out float X, out float Y)
        {
            double conversion = Math.PI / 180;

            X = (float)(Magnitude * Math.Cos(Angle * conversion));
            Y = (float)(Magnitude * Math.Sin(Angle * conversion));
        }

        public static void RectangularToPolarDegrees(float X, float Y, out float Angle, out float Magnitude)
        {
            Magnitude = (float)Math.Sqrt(X*X + Y*Y);

            Angle = (float)CalculateAngleDegrees(X, Y);
        }

        public static void RectangularToPolarDegrees(double X, double Y, out double Angle, out double Magnitude)
        {
            Magnitude = Math.Sqrt(X * X + Y * Y);

            Angle = CalculateAngleDegrees(X, Y);
        }

        public static double CalculateAngleDegrees(double X, double Y)
        {
            // The angle is worked out in float, so the double overloads get only float precision.
            float Angle = 0F;

            if (X == 0)
            {
                if (Y != 0)
                {
                    Angle = Y < 0 ? 270 : 90;
                }
            }
            else
            {
                // Atan returns -90 to 90 degrees, so the steps below fix the quadrant: X=-1, Y=-1
                // gives 45 and then 225; X=1, Y=-1 gives -45 and then 315. The origin yields 0.
                Angle = (float)(Math.Atan(Y / X) * 180 / Math.PI);
            }
            Angle += X < 0 ? 180 : 0;
            Angle += Angle < 0 ? 360 : 0;

            return Angle;
        }
    }
}
