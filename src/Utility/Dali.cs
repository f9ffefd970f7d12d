/*
 * Converts DALI emergency levels between arc power 1..254 and light level percent on a logarithmic
 * curve.
 */
using System;

namespace Utility
{
    public static class Dali
    {
        public const int EmergencyLevelAPMin = 1;
        public const int EmergencyLevelAPMax = 254;

        // X(n) = 10^((n-1)/(253/3) - 1) % for n = 1..254, 0 is off
        public static int ArcPowerToLightLevel(int arcPower)
        {
            return arcPower <= 0 ? 0 : (int)Math.Round(Math.Pow(10, (arcPower - 1) / (253.0 / 3) - 1));
        }

        public static int LightLevelToArcPower(int lightLevel)
        {
            // Inverse of the curve: 1 % gives 85 and 100 % gives 254 after rounding.
            return lightLevel <= 0 ? 0 : (int)Math.Round((Math.Log10(lightLevel) + 1) * (253.0 / 3) + 1);
        }
    }
}
