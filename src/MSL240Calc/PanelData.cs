/*
 * Holds one panel's fixed settings and saves or restores them as a PanelData XML element.
 * WriteDataToXML writes every property as a string attribute, and LoadDataFromXML parses the same
 * attribute names back, so the two must stay in step when a property is added. LineCalculate reads
 * the bit periods, answer-window values and voltage from it.
 */
using System.Xml;

namespace MSL240Calc.MSL240Calc
{
    class PanelData
    {
        public const string XML_NAME = "PanelData";

        /// <summary>
        /// The parameter order differs from the property order: the two bit periods come before the
        /// voltage, so positional callers must pass them in this order.
        /// </summary>
        public PanelData(string name, int minAdapt, int minFixed, int volt, int maxNumOfSensorsInAlarm, int maxCurrent, bool isAdaptive, int answWinCurrThreshold, int answWinMaxVoltDrop, int addrNumberMax)
        {
            Name = name;
            Voltage = volt;
            MaxNumOfSensorsInAlarm = maxNumOfSensorsInAlarm;
            MaxCurrentMa = maxCurrent;
            IsAdaptive = isAdaptive;
            MinAdapt = minAdapt;
            MinFixed = minFixed;
            AnswWinCurrThreshold = answWinCurrThreshold;
            AnswWinMaxVoltDrop = answWinMaxVoltDrop;
            AddressNumberMax = addrNumberMax;
        }

        public string Name { get; }
        public int Voltage { get; }
        public int MaxNumOfSensorsInAlarm { get; }
        public int MaxCurrentMa { get; }
        public bool IsAdaptive { get; }
        public int MinFixed { get; }
        public int MinAdapt { get; }
        public int AnswWinCurrThreshold { get; }
        public int AnswWinMaxVoltDrop { get; }
        public int AddressNumberMax { get; }

        /// <summary>
        /// The element is appended to doc.ChildNodes[0], so the document must already hold its root
        /// before this is called.
        /// </summary>
        public void WriteDataToXML(ref XmlDocument doc)
        {
            var node = doc.CreateElement(XML_NAME);
            node.SetAttribute("Name", Name);
            node.SetAttribute("Voltage", Voltage.ToString());
            node.SetAttribute("MaxNumOfSensorsInAlarm", MaxNumOfSensorsInAlarm.ToString());
            node.SetAttribute("MaxCurrentMa", MaxCurrentMa.ToString());
            node.SetAttribute("IsAdaptive", IsAdaptive.ToString());
            node.SetAttribute("MinFixed", MinFixed.ToString());
            node.SetAttribute("MinAdapt", MinAdapt.ToString());
            node.SetAttribute("AnswWinCurrThreshold", AnswWinCurrThreshold.ToString());
            node.SetAttribute("AnswWinMaxVoltDrop", AnswWinMaxVoltDrop.ToString());
            node.SetAttribute("AddressNumberMax", AddressNumberMax.ToString());
            doc.ChildNodes[0].AppendChild(node);
        }

        /// <summary>
        /// Every attribute is required. A missing one makes the lookup return null, and reading
        /// Value throws. Numbers go through int.Parse with the current culture, and IsAdaptive goes
        /// through bool.Parse, which accepts the True or False text that WriteDataToXML produces,
        /// in any letter case.
        /// </summary>
        public static PanelData LoadDataFromXML(XmlNode el)
        {
            var name = el.Attributes["Name"].Value;
            int volt = int.Parse(el.Attributes["Voltage"].Value);
            int maxNumOfSensorsInAlarm = int.Parse(el.Attributes["MaxNumOfSensorsInAlarm"].Value);
            int maxCurrent = int.Parse(el.Attributes["MaxCurrentMa"].Value);
            bool isAdaptive = bool.Parse(el.Attributes["IsAdaptive"].Value);
            int minFixed = int.Parse(el.Attributes["MinFixed"].Value);
            int minAdapt = int.Parse(el.Attributes["MinAdapt"].Value);
            int answWinCurrThreshold = int.Parse(el.Attributes["AnswWinCurrThreshold"].Value);
            int answWinMaxVoltDrop = int.Parse(el.Attributes["AnswWinMaxVoltDrop"].Value);
            int addrNumMax = int.Parse(el.Attributes["AddressNumberMax"].Value);

            return new PanelData(name, minAdapt, minFixed, volt, maxNumOfSensorsInAlarm, maxCurrent,
                                    isAdaptive, answWinCurrThreshold, answWinMaxVoltDrop, addrNumMax);
        }

    }
}
