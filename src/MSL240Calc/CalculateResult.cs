/*
 * Collects the named numbers from one line calculation in a dictionary keyed by ParamNames, and
 * turns them into display strings, a text dump or an XML element. Two length keys and the total
 * current start as NaN, so their display getters return an empty string until a calculation writes
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace MSL240Calc.MSL240Calc
{
    public class CalculateResult
    {
        private readonly Dictionary<ParamNames, double> CalculatedParams;
        private const string XML_NAME = "RESULT";

        public CalculateResult()
        {
            CalculatedParams = new Dictionary<ParamNames, double>
            {
                {ParamNames.LengthMaxStandartCase, double.NaN },
                {ParamNames.LengthMaxWorstCase, double.NaN },
                {ParamNames.CurrentTotal, double.NaN }
            };
        }

        public string GetLengthTypical
        {
            get
            {
                double value = CalculatedParams[ParamNames.LengthMaxStandartCase];
                // Rounds to two places and adds a trailing space, so 1.23456 gives "1.23 ".
                if (!double.IsNaN(value)) return Math.Round(value, 2) + " ";
                return String.Empty;
            }
        }

        public string GetLengthMinimal
        {
            get
            {
                double value = CalculatedParams[ParamNames.LengthMaxWorstCase];
                if (!double.IsNaN(value)) return Math.Round(value, 2) + " ";
                return String.Empty;
            }
        }

        public string GetCurrentTotal
        {
            get
            {
                double value = CalculatedParams[ParamNames.CurrentTotal];
                // The total is divided by 1000 before rounding, so 12340 gives "12.34 ".
                if (!double.IsNaN(value)) return Math.Round(value / 1000, 2) + " ";
                return String.Empty;
            }
        }

        public void WriteParam(ParamNames name, double value)
        {
            // Overwrites an existing key or adds a new one, so any ParamNames value can be stored.
            if (CalculatedParams.ContainsKey(name)) CalculatedParams[name] = value;
            else CalculatedParams.Add(name, value);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a key that was never written, since only the three
        /// preset keys exist before any WriteParam.
        /// </summary>
        public double GetParam(ParamNames name) { return CalculatedParams[name]; }

        public string ToString()
        {
            var sb = new StringBuilder();

            foreach (var pair in CalculatedParams)
            {
                sb.Append(pair.Key);
                sb.Append(" ");
                sb.Append(pair.Value);
                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        public void WriteDataToXML(ref XmlDocument doc)
        {
            // Adds one RESULT element to doc.ChildNodes[0], which must already exist, with one
            // child per stored key named after the enum value. NaN stays NaN through Math.Round
            // and is written as its text.
            var node = doc.CreateElement(XML_NAME);

            foreach (var pair in CalculatedParams)
            {
                var elnode = doc.CreateElement(pair.Key.ToString());
                elnode.SetAttribute("value", Math.Round(pair.Value, 2).ToString());
                node.AppendChild(elnode);
            }

            doc.ChildNodes[0].AppendChild(node);
        }
    }
}
