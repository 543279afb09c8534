/*
 * Converts three sample values from the SI row to the IP row of a hand-built unit table and prints
 * each value with its unit label. Main builds the table with BuildSystem, looks up both row
 * indices by system name, then calls CMeasUnitSystem.UnitConversion once per quantity. The output
 * formats come from the same table entries. All lookups and conversions share sError and lngError.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CLMeasUnitSystem;

namespace UnitConversionExample
{
    /// <summary>
    /// Converts a few SI values to the IP unit system, as a caller of the library does.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Parallel to adblValues in Main: entry i names the quantity of value i, so both arrays
        /// must keep the same order and length.
        /// </summary>
        private static readonly CMeasUnitSystem.eUNITS[] aeQuantities =
        {
            CMeasUnitSystem.eUNITS.TEMP_U, CMeasUnitSystem.eUNITS.MASS_FLOW_U, CMeasUnitSystem.eUNITS.MEDIUM_LENGTH_U
        };

        /// <summary>
        /// Builds the unit table, picks the target system by its name and prints the converted values.
        /// </summary>
        public static void Main()
        {
            // Unit table [unit system][(int)eUNITS]: 0 = base units, 1 = SI, 2 = IP.
            var psUNITSC = new List<List<CUnitConversion>>
            {
                BuildSystem("°C", "kg/s", 1f, "m", 1f),
                BuildSystem("°C", "kg/s", 1f, "m", 1f),
                BuildSystem("°F", "lb/h", 0.000125998f, "ft", 0.3048f)
            };
            double[] adblValues = { 100.0, 2.5, 10.0 };
            string sError = "";
            long lngError = 0;
            // Rows are chosen by name, so the table's row order must match the indices returned;
            // the tests expect SI to give 1 and IP to give 2.
            int iFrom = CMeasUnitSystem.GetMUnitsIndex("SI", ref sError, ref lngError);
            int iTo = CMeasUnitSystem.GetMUnitsIndex("IP", ref sError, ref lngError);

            for (int i = 0; i < aeQuantities.Length; i++)
            {
                int iWhat = (int)aeQuantities[i];
                double dblNew = CMeasUnitSystem.UnitConversion(adblValues[i], psUNITSC, iFrom, iTo, iWhat,
                    ref sError, ref lngError);
                CUnitConversion pFrom = psUNITSC[iFrom][iWhat];
                CUnitConversion pTo = psUNITSC[iTo][iWhat];
                // Invariant culture keeps a dot as the decimal separator; if 100 from SI to IP
                // gives 212, as the tests expect, the first line reads 100.0 °C = 212.0 °F.
                Console.WriteLine(adblValues[i].ToString(pFrom.sFormat, CultureInfo.InvariantCulture) + " " + pFrom.sLabel +
                    " = " + dblNew.ToString(pTo.sFormat, CultureInfo.InvariantCulture) + " " + pTo.sLabel);
            }
        }

        private static List<CUnitConversion> BuildSystem(string sTempLabel, string sMassFlowLabel, float flMassFlowFactor,
            string sLengthLabel, float flLengthFactor)
        {
            var pUnits = new List<CUnitConversion>();
            // Every index from 0 through MASS_FLOW_H_U gets a default entry so the row can be
            // indexed by eUNITS; the three quantities set below must lie in that range or the
            // assignments throw.
            for (int iQuantity = 0; iQuantity <= (int)CMeasUnitSystem.eUNITS.MASS_FLOW_H_U; iQuantity++)
            {
                pUnits.Add(new CUnitConversion());
            }
            pUnits[(int)CMeasUnitSystem.eUNITS.TEMP_U] = new CUnitConversion { sLabel = sTempLabel, sFormat = "0.0" };
            pUnits[(int)CMeasUnitSystem.eUNITS.MASS_FLOW_U] = new CUnitConversion { sLabel = sMassFlowLabel, flFactor = flMassFlowFactor, sFormat = "0.000" };
            pUnits[(int)CMeasUnitSystem.eUNITS.MEDIUM_LENGTH_U] = new CUnitConversion { sLabel = sLengthLabel, flFactor = flLengthFactor, sFormat = "0.00" };
            return pUnits;
        }
    }
}
