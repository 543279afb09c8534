/*
 * Checks CMeasUnitSystem against a three-row unit table: a factor quantity's round trip,
 * temperature conversion by label, system-name lookup, pass-through of the undefined value, and
 * the error results for an unknown label and an out-of-range row. BuildTable makes a fresh table
 * per test, and ConvertValue resets both error outputs before each conversion, so each assertion
 * sees only that call's errors.
 */
using System.Collections.Generic;
using CLMeasUnitSystem;
using Xunit;

namespace MeasUnitSystem.Tests
{
    public class CMeasUnitSystemTests
    {
        private const int iMassFlow = (int)CMeasUnitSystem.eUNITS.MASS_FLOW_U;
        private const int iTemp = (int)CMeasUnitSystem.eUNITS.TEMP_U;
        /// <summary>
        /// Written as a float literal, so the double holds the widened float value rather than
        /// exactly -1e+35, and the asserts compare with exact equality.
        /// </summary>
        private const double dblUndefined = -1e+35f;

        /// <summary>
        /// Unit table [unit system][quantity]: 0 = Kelvin and kg/s, 1 = SI, 2 = IP.
        /// </summary>
        private static List<List<CUnitConversion>> BuildTable(string sIPTempLabel = "°F")
        {
            var psUNITSC = new List<List<CUnitConversion>>();
            string[] asTempLabels = { "K", "°C", sIPTempLabel };
            float[] aflMassFlowFactors = { 1f, 1f, 0.000125998f };
            for (int iSystem = 0; iSystem < 3; iSystem++)
            {
                var pUnits = new List<CUnitConversion>();
                // Entries run from 0 through iMassFlow, so iTemp must not exceed iMassFlow or the
                // label assignment below throws.
                for (int iQuantity = 0; iQuantity <= iMassFlow; iQuantity++)
                {
                    pUnits.Add(new CUnitConversion());
                }
                pUnits[iTemp].sLabel = asTempLabels[iSystem];
                pUnits[iMassFlow].flFactor = aflMassFlowFactors[iSystem];
                psUNITSC.Add(pUnits);
            }
            return psUNITSC;
        }

        private static double ConvertValue(double dblOld, int iFrom, int iTo, int iWhat, List<List<CUnitConversion>> psUNITSC,
            out string sError, out long lngError)
        {
            sError = "";
            lngError = 0;
            return CMeasUnitSystem.UnitConversion(dblOld, psUNITSC, iFrom, iTo, iWhat, ref sError, ref lngError);
        }

        [Fact]
        public void FactorQuantity_ConvertsBetweenSystemsAndBack()
        {
            var psUNITSC = BuildTable();

            // With SI factor 1 and IP factor 0.000125998, 1.0 should become 1 / 0.000125998 ≈
            // 7936.64, and converting back should return 1.0.
            double dblIP = ConvertValue(1.0, 1, 2, iMassFlow, psUNITSC, out string sError, out long lngError);
            double dblSI = ConvertValue(dblIP, 2, 1, iMassFlow, psUNITSC, out _, out _);

            Assert.Equal(7936.64, dblIP, 0.01);
            Assert.Equal(1.0, dblSI, 1e-6);
            Assert.Equal("", sError);
            Assert.Equal(0, lngError);
        }

        /// <summary>
        /// Rows are labelled K, °C and °F, so each case expects a conversion through Kelvin chosen
        /// by label, such as 32 °F giving 273.15 K.
        /// </summary>
        [Theory]
        [InlineData(1, 2, 100.0, 212.0)]
        [InlineData(2, 0, 32.0, 273.15)]
        [InlineData(0, 1, 273.15, 0.0)]
        public void Temperature_ConvertsThroughKelvinByLabel(int iFrom, int iTo, double dblOld, double dblExpected)
        {
            double dblNew = ConvertValue(dblOld, iFrom, iTo, iTemp, BuildTable(), out _, out long lngError);

            Assert.Equal(dblExpected, dblNew, 1e-3);
            Assert.Equal(0, lngError);
        }

        [Theory]
        [InlineData("SI", 1)]
        [InlineData("ip", 2)]
        [InlineData("", 1)]
        public void GetMUnitsIndex_ReturnsIndexOfUnitSystemName(string sUnitGlobal, int iExpected)
        {
            string sError = "";
            long lngError = 0;

            Assert.Equal(iExpected, CMeasUnitSystem.GetMUnitsIndex(sUnitGlobal, ref sError, ref lngError));
        }

        [Fact]
        public void UndefinedValue_PassesThrough()
        {
            Assert.Equal(dblUndefined, ConvertValue(dblUndefined, 1, 2, iMassFlow, BuildTable(), out _, out _));
        }

        [Fact]
        public void UnknownTemperatureLabel_SetsError()
        {
            // Row 2 is labelled °R, which the library is expected not to recognise, giving the
            // undefined value and error code 1.
            double dblNew = ConvertValue(20.0, 2, 1, iTemp, BuildTable("°R"), out string sError, out long lngError);

            Assert.Equal(dblUndefined, dblNew);
            Assert.Equal(1, lngError);
            Assert.Contains("not known", sError);
        }

        [Fact]
        public void IndexOutsideTable_LeavesMessageAndReturnsUndefined()
        {
            // Row 5 lies beyond the three rows BuildTable makes; the call should return the
            // undefined value and a message rather than throw.
            double dblNew = ConvertValue(1.0, 1, 5, iMassFlow, BuildTable(), out string sError, out _);

            Assert.Equal(dblUndefined, dblNew);
            Assert.Contains("Error in units conversion", sError);
        }
    }
}
