using System.Globalization;
using System.Threading;
using MSL240Calc.MSL240Calc;
using Xunit;

namespace MSL240Calc.Tests
{
    public class LineCalculateTests
    {
        // The panel that Window1's constructor makes: 300 us adaptive period, 36 V, threshold 35, drop 7.
        private static PanelData DefaultPanel() => new PanelData("default", 300, 300, 36, 10, 300, true, 35, 7, 240);

        private static readonly DeviceData Isolator = new DeviceData("IS/R-01", 1900, 5000, 4, 0.25f, 1, null);

        [Fact]
        public void CalculateTakesTheSmallestLimitAndShowsIt()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal(string.Empty, new CalculateResult().GetCurrentTotal);
            Assert.Equal(string.Empty, new CalculateResult().GetLengthTypical);
            Assert.Equal(string.Empty, new CalculateResult().GetLengthMinimal);

            // 50 * 1900 + 21 * 5000 (alarm) = 200000 uA; isolators 71 * 0.25 = 17.75 Ohm.
            // RC: 300 * 0.1 / (250 * 38 * 2) * 1000 = 1.5789 km.
            // Voltage: (36 - 17) / (38 * 2 * 200000) * 1e6 = 1.25 km; worst case 1.25 * 140 / 238 = 0.73529 km.
            // Open line: (5 * 1000 / 35 - 17.75) / 76 = 1.6461 km.
            CalculateResult result = LineCalculate.Calculate(DefaultPanel(), new WireParameters(38, 250), new[]
            {
                new DeviceInGrid(Isolator, 50, false),
                new DeviceInGrid(Isolator, 21, true)
            });

            Assert.Equal(200000, result.GetParam(ParamNames.CurrentTotal));
            Assert.Equal(1.25, result.GetParam(ParamNames.LengthMaxStandartCase), 6);
            Assert.Equal(0.735294, result.GetParam(ParamNames.LengthMaxWorstCase), 6);
            Assert.Equal("200 ", result.GetCurrentTotal);
            Assert.Equal("1.25 ", result.GetLengthTypical);
            Assert.Equal("0.74 ", result.GetLengthMinimal);

            // A manual cable of 1 Ohm and 1 nF with one device: every limit is far above 4 km.
            result = LineCalculate.Calculate(DefaultPanel(), new WireParameters(1, 1), new[] { new DeviceInGrid(Isolator, 1, false) });

            Assert.Equal(4.0, result.GetParam(ParamNames.LengthMaxStandartCase));
            Assert.Equal(4.0, result.GetParam(ParamNames.LengthMaxWorstCase));
        }
    }
}
