using System;
using System.Collections.Generic;

namespace CLMeasUnitSystem
{
    /// <summary>
	/// Unit conversion class. 
	/// </summary> 
    public class CMeasUnitSystem
    {
        /// <summary>
        /// Unit type enumeration
        /// </summary>
        public enum eUNITS
        {
            /// <summary>
            /// Each value is used as the inner index into the unit lists passed to UnitConversion,
            /// so the numbering must match the order of those lists.
            /// </summary>
            TEMP_DIFF_U = 0,
            TEMP_U = 1,
            DENS_U = 2,
            SP_HEAT_U = 3,
            COND_U = 4,
            VISC_U = 5,
            MASS_FLOW_U = 6,
            PRESS_DROP_U = 7,
            HEAT_LOAD_U = 8,
            AREA_U = 9,
            K_VALUE_U = 10,
            SMALL_LENGTH_U = 11,
            VOLUME_U = 12,
            MASS_U = 13,
            MEDIUM_LENGTH_U = 14,
            LARGE_LENGTH_U = 15,
            VELOCITY_U = 16,
            DESIGN_PRESSURE_U = 17,
            NO_DIMENSION_U = 18,
            LATENT_HEAT_U = 19,
            CONS_INDEX_U = 20,
            YIELD_U = 21,
            FOULING_U = 22,
            TIME_U = 23,
            VOLUME_FLOW_U = 24,
            PERCENT_U = 25,
            SLOW_TIME_U = 26,
            MOLE_WEIGHT_U = 27,
            SURFACE_TENSION_U = 28,
            THICKNESS_U = 29,
            PRESSURE_U = 30,
            PRICE_U = 31,
            DIFFUSIVITY_U = 32,
            HEAT_FLUX_U = 33,
            SMALL_VOLUME_U = 34,
            CURRENT_U = 35,
            SMALL_PRESSURE_U = 36,
            ANGLE_DEG_U = 37,
            ANGLE_RAD_U = 38,
            MASS_VELOCITY_U = 39,
            VOLUME_FLOWH_U = 40,
            CAPACITY_U = 41,
            SMALL_VOLUME2_U = 42,
            VISC_SI_U = 43,
            QUALITY_U = 44,
            ENTRAINMENT_U = 45,
            HEAT_FLUX_kW_U = 46,
            MASS_FLOW_H_U = 47
        }

        /// <summary>
		/// Function for the unit conversion.
		/// </summary>
		/// <param name="dblOld">Old value to convert.</param>
		/// <param name="psUNITSC">Unit list.</param>
		/// <param name="iFrom">Conversion from unit type.</param>
		/// <param name="iTo">Conversion to unit type.</param>
		/// <param name="iWhat">Converting measure type.</param>
		/// <param name="sError">Error string.</param>
		/// <param name="lngError">Output. Error code (0-no error; 1-some error occured).</param>
        public static double UnitConversion(double dblOld, List<List<CUnitConversion>> psUNITSC, int iFrom, int iTo, 
            int iWhat, ref string sError, ref long lngError)
        {
            // -1e+35 marks "no value"; it is what every failure path returns and what an empty
            // input passes through as.
            double dblUnitConversion = -1e+35f;
            double dblResult = -1e+35f;
            double dblTemp = -1e+35f;

            try
            {
                // An input equal to the no-value marker rounds to zero here and is returned as the
                // marker rather than being scaled.
                if (Math.Round(dblOld - -1e+35f) == 0)
                {
                    return dblUnitConversion;
                }

                // Temperatures have an offset, so they cannot use a plain factor; the unit is
                // picked from its label and goes through Kelvin. For example, 100 °F gives (100 -
                // 32) / 1.8 + 273.15 = 310.93 K.
                if (iWhat == (int)eUNITS.TEMP_U)
                {
                    // wandel zunaechst in Kelvin um
                    if (psUNITSC[iFrom][iWhat].sLabel.IndexOf("C") > -1)
                        dblTemp = dblOld + 273.15f;
                    else if (psUNITSC[iFrom][iWhat].sLabel.IndexOf("K") > -1)
                        dblTemp = dblOld;
                    else if (psUNITSC[iFrom][iWhat].sLabel.IndexOf("F") > -1)
                        dblTemp = (dblOld - 32) / 1.8f + 273.15f;
                    else
                    {
                        // Only an unknown source label is reported here; the label is matched by
                        // substring, testing "C" before "K" and "F".
                        lngError = 1;
                        dblUnitConversion = -1e+35f;
                        sError = "Temperature conversion: quantity " + iWhat.ToString() + " not known!";
                        return dblUnitConversion;
                    }

                    // nun aus der Zieleinheit wandeln
                    if (psUNITSC[iTo][iWhat].sLabel.IndexOf("C") > -1)
                        dblResult = dblTemp - 273.15f;
                    else if (psUNITSC[iTo][iWhat].sLabel.IndexOf("K") > -1)
                        dblResult = dblTemp;
                    else if (psUNITSC[iTo][iWhat].sLabel.IndexOf("F") > -1)
                        dblResult = (dblTemp - 273.15f) * 1.8f + 32;
                }
                else
                    dblResult = dblOld * psUNITSC[iFrom][iWhat].flFactor / psUNITSC[iTo][iWhat].flFactor;

                // The list is indexed first by unit system, then by quantity. With a source factor
                // of 1 and a target factor of 0.5, a value of 10 becomes 20.
                return dblResult;
            }
            catch (Exception ex)
            {
                // A bad index or a missing entry in the list ends up here and returns the no-value
                // marker.
                sError = ex.HResult + " - " + ex.Message + Environment.NewLine + "Error in units conversion - quantity " +
                    iWhat.ToString() + " - UnitCoversion";
                return dblUnitConversion;
            }
        }

        /// <summary>
        /// Gets the index of the measure unit.
        /// </summary>
        /// <returns>The index of the measure unit.</returns>
        /// <param name="sUnitGlobal">The name of the measure unit.</param>
        /// <param name="sError">Output error message.</param>
        /// <param name="lngError">Output error code.</param>
        public static int GetMUnitsIndex(string sUnitGlobal, ref string sError, ref long lngError)
        {
            //default

            int iMUnitsIndex = 1;
            string fn = "GetMUnitIndex";
            // A null or empty name falls back to "SI". Any name other than "SI" or "IP" keeps
            // index 1.
            string sUnit = "SI";

            if (!String.IsNullOrEmpty(sUnitGlobal))
            {
                sUnit = sUnitGlobal;
            }

            try
            {
                // The case-insensitive match uses the current culture's comparison rules.
                if (sUnit.Equals("SI", StringComparison.CurrentCultureIgnoreCase))
                    iMUnitsIndex = 1;
                else if (sUnit.Equals("IP", StringComparison.CurrentCultureIgnoreCase))
                    iMUnitsIndex = 2;

                return iMUnitsIndex;
            }
            catch (Exception ex)
            {
                lngError = ex.HResult;
                sError = "Error: " + lngError.ToString() + " - " + ex.Message + " - " + fn;
                return iMUnitsIndex;
            }
        }
    }

    //---------------------------------------------------------------------------------------

    /// <summary>
    /// Name of the unit system.
    /// </summary>
    public class CUnitSystems
    {
        public string sName;
        public int iFlag;
    }

    /// <summary>
    /// Unit conversion parameters.
    /// </summary>
    public class CUnitConversion
    {
        /// <summary>
        /// The measure unit label.
        /// </summary>
        public string sLabel = "";
        /// <summary>
        /// The conversion factor.
        /// </summary>
        public float flFactor = -1e+35f;

        /// <summary>
        /// Format for unit depended.
        /// </summary>
        public string sFormat = "";
    }
}
