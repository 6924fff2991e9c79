/*
 * Rounds decimals to steps of 0.05 or to a fixed number of places by scaling, rounding to an
 * integer and scaling back. When scaling would exceed decimal.MaxValue, the input is returned
 * unchanged.
 */
using System;

namespace Core.Utilities
{
    public static class RoundFactory
    {
        /// <summary>
        /// Floors toward negative infinity. For 12.37, times 20 is 247.4, floored to 247, which
        /// gives 12.35; -12.37 gives -12.40.
        /// </summary>
        public static decimal SwissFrankDown(decimal zahl)
        {
            if (decimal.MaxValue / 20 < Math.Abs(zahl))
            {
                return zahl;
            }
            return Math.Floor(20 * zahl) / 20;
        }

        /// <summary>
        /// Midpoints round away from zero. For 12.375, times 20 is 247.5, rounded to 248, which
        /// gives 12.40.
        /// </summary>
        public static decimal SwissFrankNormal(decimal zahl)
        {
            if (decimal.MaxValue / 20 < Math.Abs(zahl))
            {
                return zahl;
            }
            return Math.Round(20 * zahl, MidpointRounding.AwayFromZero) / 20;
        }

        public static decimal Decimal1(decimal zahl)
        {
            return Decimal(zahl, 1);
        }

        public static decimal Decimal2(decimal zahl)
        {
            return Decimal(zahl, 2);
        }

        public static decimal Decimal3(decimal zahl)
        {
            return Decimal(zahl, 3);
        }

        public static decimal Decimal4(decimal zahl)
        {
            return Decimal(zahl, 4);
        }

        public static decimal Decimal5(decimal zahl)
        {
            return Decimal(zahl, 5);
        }

        public static decimal Decimal6(decimal zahl)
        {
            return Decimal(zahl, 6);
        }

        /// <summary>
        /// The divisor comes from a double power of ten. Midpoints round away from zero, unlike
        /// Math.Round's default, so 2.345 with two digits gives 2.35.
        /// </summary>
        public static decimal Decimal(decimal zahl, int digits)
        {
            var teiler = Convert.ToDecimal(Math.Pow(10, digits));
            if (decimal.MaxValue / teiler < Math.Abs(zahl))
            {
                return zahl;
            }
            return Math.Round(zahl * teiler, MidpointRounding.AwayFromZero) / teiler;
        }

        public static decimal Down(decimal zahl)
        {
            return Math.Floor(zahl);
        }

        public static decimal Up(decimal zahl)
        {
            return Math.Ceiling(zahl);
        }
    }
}
