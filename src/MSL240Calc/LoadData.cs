/*
 * Reads the embedded device and cable catalogues into dictionaries keyed by name. The UI culture
 * set at startup decides which resource each loader reads, so it must be in place before they run.
 * Both loaders load the XML text, collect elements by tag name anywhere in the document, and build
 * DeviceData or WireData objects. Any failure while reading an entry becomes an
 * ApplicationException that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Resources;
using System.Threading;
using System.Globalization;

namespace MSL240Calc.MSL240Calc
{
    static class LoadData
    {
        /// <summary>
        /// The Russian catalogue is used for every UI culture except en-US. Decimal attributes
        /// such as Resistance are parsed with the invariant culture, so they take a decimal point
        /// whatever the thread's CurrentCulture.
        /// </summary>
        public static void LoadBslDevices(out Dictionary<string, DeviceData> bslDevices)
        {
            bslDevices = new Dictionary<string, DeviceData>();

            // Create xml Document
            XmlDocument doc = new XmlDocument();

            StringReader xmlDevices = !Thread.CurrentThread.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("en-US")) ?
                                new StringReader(Properties.Resources.BslDevices) : new StringReader(Properties.Resources.BslDevicesEN);

            if (xmlDevices == null)
                throw (new ApplicationException("Ошибка во время загрузки устройств"));

            // Load xml-file in doc
            doc.Load(xmlDevices);

            // Get All Devices
            XmlNodeList deviceList = doc.GetElementsByTagName("Device");

            if (deviceList.Count == 0)
                throw (new ApplicationException("Ошибка во время загрузки устройств (Не найдена метка 'Device')"));

            // Load all devices
            try
            {
                // Name, Current, AlarmedCurrent, Capacitance and Resistance are required. A
                // missing one makes the attribute lookup return null, and reading its Value throws
                // inside the try. A repeated Name makes Add throw, so catalogue names must be
                // unique.
                foreach (XmlNode node in deviceList)
                {
                    var name = node.Attributes["Name"].Value;
                    var curr = int.Parse(node.Attributes["Current"].Value);
                    var currAlarm = int.Parse(node.Attributes["AlarmedCurrent"].Value);
                    var cap = int.Parse(node.Attributes["Capacitance"].Value);
                    var res = float.Parse(node.Attributes["Resistance"].Value, CultureInfo.InvariantCulture);
                    // A missing AddressUse counts as 1 address per device. A missing AlarmLimited
                    // becomes null, which DeviceData treats as no alarm mode.
                    var addrUse = node.Attributes["AddressUse"] == null ? 1 : int.Parse(node.Attributes["AddressUse"].Value);
                    bool? alarmLimit = node.Attributes["AlarmLimited"] == null ? (bool?)null : bool.Parse(node.Attributes["AlarmLimited"].Value);
                    bslDevices.Add(name, new DeviceData(name, curr, currAlarm, cap, res, addrUse, alarmLimit));
                }
            }
            catch (Exception e)
            {
                // Only e.Message is kept; the original exception is not attached as an inner
                // exception.
                throw (new ApplicationException("Ошибка во время загрузки устройств: " + e.Message));
            }
        }

        public static void LoadBsiCables(out Dictionary<string, WireData> cables)
        {
            cables = new Dictionary<string, WireData>();

            XmlDocument doc = new XmlDocument();

            StringReader xmlCables = !Thread.CurrentThread.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("en-US")) ?
                                new StringReader(Properties.Resources.Cables) : new StringReader(Properties.Resources.CablesEN);

            if (xmlCables == null)
                throw (new ApplicationException("Ошибка во время загрузки параметров кабелей"));

            // Load xml-file in doc
            doc.Load(xmlCables);

            // Get All Node
            XmlNodeList list = doc.GetElementsByTagName("Cable");

            if (list.Count == 0)
                throw (new ApplicationException("Ошибка во время загрузки параметров кабелей (Не найдена метка 'Cable')"));

            // Load all
            try
            {
                // Each Cable element carries a Name and a ParamName. Every one of its child nodes
                // is read as one parameter set with Param, Res and Cap attributes, so each child
                // must be an element that has all three.
                foreach (XmlNode node in list)
                {
                    var name = node.Attributes["Name"].Value;
                    var paramName = node.Attributes["ParamName"].Value;
                    XmlNodeList children = node.ChildNodes;
                    // Parameter sets are keyed by their Param value within one cable. A repeated
                    // Param or cable Name makes Add throw, which ends in the wrapped exception.
                    Dictionary<string, WireParameters> localParameters = new Dictionary<string, WireParameters>();

                    foreach (XmlNode child in children)
                    {
                        var param = child.Attributes["Param"].Value;
                        var res = double.Parse(child.Attributes["Res"].Value, CultureInfo.InvariantCulture);
                        var cap = double.Parse(child.Attributes["Cap"].Value, CultureInfo.InvariantCulture);
                        localParameters.Add(param, new WireParameters(res, cap));
                    }

                    cables.Add(name, new WireData(name, paramName, localParameters));
                }
            }
            catch (Exception e)
            {
                throw (new ApplicationException("Ошибка во время загрузки параметров кабелей: " + e.Message));
            }
        }
    }
}
