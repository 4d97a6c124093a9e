/*
 * Exercises the device and cable catalogues, the merging of grid rows, the text report and a
 * save-and-load round trip through XML. Each test loads devices through LoadDevicesIn, which sets
 * the thread's UI culture first, because catalogue names come back in that language and later
 * lookups key on them. The catalogue test also switches the number culture to ru-RU, so fractional
 * values must load under a comma decimal separator. The round-trip test writes the document in the
 * same order as the save handler and reads it back the way the load handler does, then compares
 * every field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using MSL240Calc.MSL240Calc;
using Xunit;

namespace MSL240Calc.Tests
{
    public class SystemTests
    {
        // A fresh instance, as the system's own culture is when App.Main keeps it; not the cached one App.Main sets.
        private static Dictionary<string, DeviceData> LoadDevicesIn(string uiCulture)
        {
            // The names in the returned dictionary follow this culture, so callers must look
            // devices up with keys in the same language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(uiCulture);
            LoadData.LoadBslDevices(out Dictionary<string, DeviceData> devices);
            return devices;
        }

        [Theory]
        [InlineData("ru", "IS/R-01 Потенциальный изолятор", "Извещатель", "Модуль", "Стандартный ТПП, 0.4мм")]
        [InlineData("en-US", "IS/R-01 Potential isolator", "Detector", "Module", "Standard TPP, 0.4mm")]
        public void CataloguesLoadInTheUiLanguageUnderARussianNumberFormat(string uiCulture, string isolator, string detector, string module, string cable)
        {
            // ru-RU uses a comma as its decimal separator; the Resistance check of 0.25 below
            // shows that fractional catalogue values still load under it.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("ru-RU");
            Dictionary<string, DeviceData> devices = LoadDevicesIn(uiCulture);
            LoadData.LoadBsiCables(out Dictionary<string, WireData> cables);

            // Both languages are expected to yield six devices and four cables.
            Assert.Equal(6, devices.Count);
            DeviceData d = devices[isolator];
            // These are the same isolator values that the LineCalculate tests use: 1900 in normal
            // mode and 5000 in alarm, with no alarm mode of its own.
            Assert.Equal((4, 0.25f, 1900, 5000, 1, false), (d.LoadCapacitance, d.Resistance, d.CurrentMa, d.CurrentAlarmMa, d.AddressUse, d.HasAlarmMode));
            // The detector has a limited alarm mode, while the module has an unlimited one and
            // takes two addresses.
            Assert.True(devices[detector].HasAlarmMode && devices[detector].AlarmLimited);
            Assert.True(devices[module].HasAlarmMode && !devices[module].AlarmLimited);
            Assert.Equal(2, devices[module].AddressUse);

            Assert.Equal(4, cables.Count);
            WireParameters standard = cables[cable].GetWireParameter("0.4");
            Assert.Equal((38.0, 250.0), (standard.Resistance, standard.Capacitance));
            // Exactly one cable in the catalogue is marked as manual.
            Assert.Single(cables.Values, c => c.IsCableDataManual);
        }

        [Fact]
        public void RowsMergeOnlyByNameAndAlarmStateAndAlarmRowsDrawTheAlarmCurrent()
        {
            Dictionary<string, DeviceData> devices = LoadDevicesIn("ru");
            DeviceData detector = devices["Извещатель"];
            var row = new DeviceInGrid(detector, 3, false);

            // Merge refuses a row whose alarm state differs or whose device differs. It accepts
            // the same device in the same state and adds the quantities, so 3 + 2 = 5;
            // RemoveDevices then takes 1 away, which leaves 4.
            Assert.False(row.Merge(new DeviceInGrid(detector, 2, true)));
            Assert.False(row.Merge(new DeviceInGrid(devices["Модуль"], 2, false)));
            Assert.True(row.Merge(new DeviceInGrid(detector, 2, false)));
            Assert.True(row.RemoveDevices(new DeviceInGrid(detector, 1, false)));
            Assert.Equal(4, row.Quantity);

            // A normal row draws CurrentMa for each device, 4 * 300, while an alarm row draws
            // CurrentAlarmMa, 4 * 10000.
            Assert.Equal(4 * 300, row.GetTotalAbsorbedCurrent());
            Assert.Equal(4 * 10000, new DeviceInGrid(detector, 4, true).GetTotalAbsorbedCurrent());
        }

        [Theory]
        [InlineData("ru", "Параметры системы", "Длина линии", "в режиме тревоги)")]
        [InlineData("en-US", "System parameters", "Line length", "in alarm mode)")]
        public void ReportHoldsTheUiLanguageLabelsAndMarksAlarmRowsOnly(string uiCulture, string parameters, string length, string alarm)
        {
            DeviceData isolator = LoadDevicesIn(uiCulture).Values.First();
            var panel = new PanelData("default", 300, 300, 36, 10, 300, true, 35, 7, 240);

            // Each device line reads as quantity, name and a space. Only alarm rows add the alarm
            // marker before the newline, so the normal row has nothing between the space and the
            // newline.
            string report = LineCalculate.GenerateReport(panel, new WireParameters(38, 250),
                new[] { new DeviceInGrid(isolator, 2, false), new DeviceInGrid(isolator, 3, true) });

            Assert.Contains(parameters, report);
            Assert.Contains(length, report);
            Assert.Contains($"2 {isolator.Name} {Environment.NewLine}", report);
            Assert.Contains($"3 {isolator.Name} {alarm}{Environment.NewLine}", report);
        }

        [Fact]
        public void SavedSystemLoadsBack()
        {
            Dictionary<string, DeviceData> devices = LoadDevicesIn("ru");
            LoadData.LoadBsiCables(out Dictionary<string, WireData> cables);
            var panel = new PanelData("default", 200, 300, 36, 10, 300, true, 35, 7, 240);
            WireData cable = cables["Стандартный ТПП, 0.4мм"];
            var rows = new[] { new DeviceInGrid(devices["Извещатель"], 3, true), new DeviceInGrid(devices["Модуль"], 2, false) };

            // As Window1.SaveSystemButtonClick builds it.
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("MSL240Calc", "urn:1"));
            // The panel and the result take the document by ref, while the cable and the rows take
            // it by value.
            panel.WriteDataToXML(ref doc);
            cable.WriteDataToXML(doc, "0.4");
            foreach (DeviceInGrid device in rows)
                device.WriteDataToXML(doc);
            LineCalculate.Calculate(panel, cable.GetWireParameter("0.4"), rows).WriteDataToXML(ref doc);
            // Going through a real temporary file tests the disk path; the file is deleted as soon
            // as it has been read.
            string path = Path.GetTempFileName();
            doc.Save(path);

            // As Window1.LoadSystemButtonClick reads it.
            var loaded = new XmlDocument { XmlResolver = null };
            loaded.Load(path);
            File.Delete(path);
            PanelData p = PanelData.LoadDataFromXML(loaded.GetElementsByTagName("PanelData")[0]);
            // The cable comes back as its name and the chosen size key, not as a WireData object.
            WireData.LoadDataFromXML(loaded.GetElementsByTagName("Cable_parameters")[0], out string cableType, out string param);
            // Each Devices element is rebuilt with the loaded catalogue passed in, so the device
            // names from the file are resolved against it.
            DeviceInGrid[] back = loaded.GetElementsByTagName("Devices").Cast<XmlNode>().Select(n => DeviceInGrid.LoadDataFromXML(n, devices)).ToArray();

            // MinAdapt is 200 and MinFixed is 300, so if the two were swapped this check would
            // fail.
            Assert.Equal(("default", 200, 300, 36, 10, 300, true, 35, 7, 240),
                (p.Name, p.MinAdapt, p.MinFixed, p.Voltage, p.MaxNumOfSensorsInAlarm, p.MaxCurrentMa, p.IsAdaptive, p.AnswWinCurrThreshold, p.AnswWinMaxVoltDrop, p.AddressNumberMax));
            Assert.Equal((cable.Name, "0.4"), (cableType, param));
            // The row order, names, quantities and alarm flags must all come through unchanged.
            Assert.Equal(rows.Select(r => (r.Name, r.Quantity, r.IsAlarm)), back.Select(r => (r.Name, r.Quantity, r.IsAlarm)));
        }
    }
}
