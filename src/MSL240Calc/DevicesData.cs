/*
 * Models loop devices. DeviceData holds one catalogue entry's per-unit current, capacitance,
 * isolator resistance and address use, and DeviceInGrid adds a quantity and an alarm flag for a
 * device placed in a line. DeviceInGrid multiplies the per-unit values by Quantity to get line
 * totals and raises PropertyChanged when Quantity changes, so a bound grid updates. It saves only
 * the name, quantity and alarm state to XML and rebuilds the rest from the catalogue on load.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace MSL240Calc.MSL240Calc
{
    public class DeviceData
    {
        public DeviceData(string name, int currMa, int currAlarmMa, int capacitance, float resistance, int addressUse, bool? alarmLimited)
        {
            Name = name;
            CurrentMa = currMa;
            CurrentAlarmMa = currAlarmMa;
            LoadCapacitance = capacitance;
            Resistance = resistance;
            AddressUse = addressUse;
            
            // The nullable flag is split into two bools. Null means no alarm mode; otherwise
            // HasAlarmMode is true and AlarmLimited takes the given value.
            if (alarmLimited == null) // null - no limits
            {
                HasAlarmMode = false;
                AlarmLimited = false;
            } else // true - device limited to alarm, false - unlimmited
            {
                HasAlarmMode = true;
                AlarmLimited = alarmLimited.Value;
            }
        }

        public string Name { get; }
        public int CurrentMa { get; }
        public int CurrentAlarmMa { get; }
        public int LoadCapacitance { get; }
        public float Resistance { get; }
        public int AddressUse { get; }
        public bool AlarmLimited { get; }
        public bool HasAlarmMode { get; set; }
    }

    public class DeviceInGrid
        : DeviceData, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public const string XML_NAME = "Devices";
        private int _Quantity;

        /// <summary>
        /// Rebuilds the nullable alarm flag from HasAlarmMode, so a device without alarm mode
        /// passes null again and keeps the same state.
        /// </summary>
        public DeviceInGrid(DeviceData devData, int quantity, bool isAlarm)
            : base(devData.Name, devData.CurrentMa, devData.CurrentAlarmMa, devData.LoadCapacitance, 
                                        devData.Resistance, devData.AddressUse, devData.HasAlarmMode ? devData.AlarmLimited : (bool?)null)
        {
            Quantity = quantity;
            IsAlarm = isAlarm;
        }

        public int Quantity
        {
            get { return _Quantity; }
            
            // Raises PropertyChanged on every assignment, including the ones made by Merge and
            // RemoveDevices.
            set 
            { 
                _Quantity = value;
                OnPropertyChanged("Quantity");
            }
        }

        public bool IsAlarm { get; }

        public string DeviceStateColor
        {
            get
            {
                if (!IsAlarm) return "White";
                return "Red";
            }
        }

        public int GetTotalAbsorbedCurrent()
        {
            // Alarm entries draw the alarm current. For example, 3 units at 2 mA alarm current
            // give 6.
            if(IsAlarm)
                return CurrentAlarmMa * Quantity;
            return CurrentMa * Quantity;
        }

        public int GetTotalLoadCapacitance()
        {
            return LoadCapacitance * Quantity;
        }

        public double GetTotalIsolatorResistance()
        {
            return Resistance * Quantity;
        }

        public int GetTotalAddressUse()
        {
            return Quantity * AddressUse;
        }

        public void WriteDataToXML(XmlDocument doc)
        {
            var node = doc.CreateElement(XML_NAME);
            node.SetAttribute("Name", Name);
            node.SetAttribute("Quantity", Quantity.ToString());
            node.SetAttribute("IsAlarm", IsAlarm.ToString());
            doc.ChildNodes[0].AppendChild(node);
        }

        /// <summary>
        /// The name must be a key in the catalogue dictionary, or the indexer throws. A missing
        /// attribute throws when its Value is read.
        /// </summary>
        public static DeviceInGrid LoadDataFromXML(XmlNode node, Dictionary<string, DeviceData> bslDevices)
        {
            string name = node.Attributes["Name"].Value;
            int quantity = int.Parse(node.Attributes["Quantity"].Value);
            bool isAlarm = bool.Parse(node.Attributes["IsAlarm"].Value);
            return new DeviceInGrid(bslDevices[name], quantity, isAlarm);
        }

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Only entries with the same name and the same alarm state combine. On a match, the other
        /// entry's quantity is added to this one and true is returned.
        /// </summary>
        public bool Merge(DeviceInGrid dg)
        {
            if (Name != dg.Name) return false;
            if (IsAlarm != dg.IsAlarm) return false;
            Quantity += dg.Quantity;
            return true;
        }

        public bool RemoveDevices(DeviceInGrid dg)
        {
            if (Name != dg.Name) return false;
            if (IsAlarm != dg.IsAlarm) return false;
            Quantity -= dg.Quantity;
            return true;
        }
    }
}
