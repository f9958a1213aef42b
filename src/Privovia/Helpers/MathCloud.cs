/*
 * Static numeric helpers for clamping, linear interval mapping, angles between points and
 * degree/radian conversion. The private constructor prevents instantiation.
 */
using System;
using System.Linq;

namespace Privovia.Helpers
{
    public class MathCloud
    {
        private MathCloud()
        {
        }

        /// <summary>
        /// Throws when max &lt; min. min == max is allowed and returns that value. Example:
        /// Clamp(15, 0, 10) gives Math.Max(15, 0) = 15, then Math.Min(15, 10) = 10.
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            if (max < min)
                throw new ArgumentException("Parameters min and max must form a real interval");

            return Math.Min( Math.Max(value, min), max);
        }

        public static float Clamp(float value, float min, float max)
        {
            if (max < min)
                throw new ArgumentException("Parameters min and max must form a real interval");

            return Math.Min(Math.Max(value, min), max);
        }

        /// <summary>
        /// Clamps into [-max, max], so a max of 0 always returns 0. Example: ClampAbs(-7, 5)
        /// becomes Clamp(-7, -5, 5), which is -5.
        /// </summary>
        public static int ClampAbs(int value, int max)
        {
            if (max < 0)
                throw new ArgumentException("Parameter max must be positive");

            return Clamp(value, -max, max);
        }

        public static float ClampAbs(float value, float max)
        {
            if (max < 0)
                throw new ArgumentException("Parameter max must be positive");

            return Clamp(value, -max, max);
        }

        /// <summary>
        /// Linear map with slope s and offset t, chosen so that sourceIntervalMaximum lands on
        /// destinationIntervalMaximum. Example: mapping 5 from [0,10] to [100,200] gives s = 10, t
        /// = 200 - 100 = 100, result 150. Equal source bounds divide by zero, which for floats
        /// yields infinity or NaN rather than an exception.
        /// </summary>
        public static float TranslateValuesBetweenIntervals(float sourceValue, float sourceIntervalMinimum, float sourceIntervalMaximum, float destinationIntervalMinimum, float destinationIntervalMaximum)
        {
            float s = (destinationIntervalMaximum - destinationIntervalMinimum) / (sourceIntervalMaximum - sourceIntervalMinimum);
            float t = destinationIntervalMaximum - (s * sourceIntervalMaximum);
            return (s * sourceValue) + t;
        }

        /// <summary>
        /// The X difference is a.X - b.X while the Y difference is b.Y - a.Y, so the angle is
        /// mirrored left-to-right compared with Atan2(dy, dx). The result is in radians, from -π to
        /// π.
        /// </summary>
        public static float AngleBetweenPoints(System.Drawing.PointF a, System.Drawing.PointF b)
        {
            return (float) Math.Atan2(b.Y - a.Y, a.X - b.X);
        }

        public static float DegreeToRadian(float degree)
        {
            return (float)Math.PI * degree / 180f;
        }

        public static float RadianToDegree(float radian)
        {
            return 180f * radian / (float)Math.PI;
        }

    }
}
