/*
 * Checks that the assembly defining DeviceData carries the window1 BAML entry inside its
 * g.resources stream, which InitializeComponent needs in order to build the main window.
 */
using System.Collections;
using System.Linq;
using System.Resources;
using MSL240Calc.MSL240Calc;
using Xunit;

namespace MSL240Calc.Tests
{
    public class WindowViewTests
    {
        [Fact]
        public void ExeHoldsTheWindowViewThatInitializeComponentLoads()
        {
            using (var reader = new ResourceReader(typeof(DeviceData).Assembly.GetManifestResourceStream("MSL240Calc.g.resources")))
                Assert.Contains("msl240calc/window1.baml", reader.Cast<DictionaryEntry>().Select(e => (string)e.Key));
        }
    }
}
