// Stand-in for the maker's FMLib library, which can't be had: a small working replacement
// written from what this program calls.
using System;

namespace FMLib.MathStuff
{
    public static class Math2
    {
        public static double DegToRad(double deg)
        {
            return deg * Math.PI / 180.0;
        }

        public static double CosD(double deg)
        {
            return Math.Cos(DegToRad(deg));
        }
    }
}
