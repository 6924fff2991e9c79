/*
 * Swiss VAT rates in percent. Since 1 January 2024 the normal rate is 8.1, the reduced rate 2.6
 * and the special rate for accommodation 3.8; from 2018 to 2023 they were 7.7, 2.5 and 3.7.
 */
using System;
using System.Collections.Generic;

namespace Core.Utilities
{
    public static class MwstFactory
    {
        private static readonly DateTime _start2024 = new DateTime(2024, 1, 1);

        /// <summary>
        /// True from 1 January 2024, when the rates of 2024 apply.
        /// </summary>
        public static bool Is2024()
        {
            return DateTime.Now >= _start2024;
        }

        public static decimal GetMwstNormal()
        {
            return Is2024() ? 8.1m : 7.7m;
        }

        public static decimal GetMwstReduziert()
        {
            return Is2024() ? 2.6m : 2.5m;
        }

        public static decimal GetMwstBeherbergung()
        {
            return Is2024() ? 3.8m : 3.7m;
        }

        /// <summary>
        /// The rates in force, in the order lists show them first: normal, reduced, accommodation.
        /// </summary>
        public static List<decimal> GetMwstSort()
        {
            return new List<decimal>() { GetMwstNormal(), GetMwstReduziert(), GetMwstBeherbergung() };
        }
    }
}
