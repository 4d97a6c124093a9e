/*
 * Computes the maximum loop length for a panel, cable parameters and a set of devices. Calculate
 * derives three separate length limits: one from signal delay, one from supply voltage drop, and
 * one from telling an open line from a normal one. It stores every intermediate value in a
 * CalculateResult and takes the smallest limit for a standard case and a worst case, both capped
 * at 4.0. GenerateReport runs Calculate again and lays out the inputs and the two lengths as plain
 * text.
 */
using System;
using System.Linq;
using System.Text;

namespace MSL240Calc.MSL240Calc
{
    static class LineCalculate
    {
        public static CalculateResult Calculate(PanelData panel, WireParameters wireParam, DeviceInGrid[] devices)
        {
            const double DISTANCE_LIMITATION = 4.0;

            var result = new CalculateResult();

            // Adaptive panels use MinAdapt as the bit period; other panels use MinFixed.
            double MinPeriod = panel.IsAdaptive ? panel.MinAdapt : panel.MinFixed;
            result.WriteParam(ParamNames.BitStrettoUsFisso, MinPeriod);

            double AnswWinCurrThreshold = panel.AnswWinCurrThreshold;
            result.WriteParam(ParamNames.CurrentLevelMa, panel.AnswWinCurrThreshold);

            //максимальное падение напряжения в окне ответа устройства
            double AnswWinMaxVoltDrop = panel.AnswWinMaxVoltDrop - 2; // Параметр не меньше 2 в,
            // The value stored here is already reduced by 2 from the panel setting, so 10 becomes
            // 8.
            result.WriteParam(ParamNames.VoltageMaxDropAnswWindow, AnswWinMaxVoltDrop);

            //максимально допустимое время задержки на формирование импульса
            double tRC = MinPeriod * ConstLoopCalc.MAX_TOL_TAU_IN_BIT;
            // tRC is the bit period scaled by the tolerance constant, and it limits the RC delay
            // the cable may add.
            result.WriteParam(ParamNames.MaxDelayRC, tRC);

            //цепная постоянная на 1 км кабеля
            double Tau = wireParam.Capacitance * wireParam.Resistance * 2; // Двойная петля,
            // Tau is C times R doubled for the double loop, and the RC length limit is tRC divided
            // by Tau, times 1000. For example, tRC 100 and Tau 50 give 2000.
            result.WriteParam(ParamNames.TauPerKm, Tau);

            //расчет максимальной длины линии по условию ограничения задержки переключения								//140-420 Ом/км
            double lengthMaxTwoLoops_RC = tRC / Tau * 1000.0;
            result.WriteParam(ParamNames.LengthMaxDueToRC, lengthMaxTwoLoops_RC);

            //рабочее напряжение в линии
            double u0 = panel.Voltage;

            //пируем устройства
            double totalCur = 0;   //ток
            double totalCap = 0;   //емкость
            double totalZ = 0;     //изоляторы (сопротивление)

            // Sums the per-entry totals, which already include each entry's quantity and use the
            // alarm current for alarm entries. With no devices, all three sums stay 0.
            foreach (var dev in devices)
            {
                totalCur += dev.GetTotalAbsorbedCurrent();
                totalCap += dev.GetTotalLoadCapacitance();
                totalZ += dev.GetTotalIsolatorResistance();
            }

            result.WriteParam(ParamNames.CurrentTotal, totalCur);
            result.WriteParam(ParamNames.CapacitanceLoad, totalCap);
            result.WriteParam(ParamNames.ImpendanceTotalDeviceIsolators, totalZ);

            //длительность минимального уровня в однократном не инвертированном кодовом элементе
            double dtbitmin = ConstLoopCalc.BIT_WIDE_TO_BIT_SHORT_RATIO * MinPeriod;
            // dtbitmin and the frame total dtnetmin scale the bit period by constants from
            // ConstLoopCalc.
            result.WriteParam(ParamNames.BitWide, dtbitmin);

            //длительность минимального уровня в 37 логических битах кода запроса для регулировки НЧ выхода ("тяжелый случай")
            double dtnetmin = dtbitmin * ConstLoopCalc.FRAME_BITS;
            result.WriteParam(ParamNames.TotalLowTime, dtnetmin);

            //падение напряжения на емкости нагрузки устройства при регулировании НЧ выхода одного устройства
            double delU = dtnetmin * totalCur / (totalCap * 1000000.0f);
            // delU divides by totalCap times 1e6, so a total capacitance of zero gives infinity or
            // NaN.
            result.WriteParam(ParamNames.VoltageDropDevice, delU);

            //минимально допустимое напряжение на контактах самого дальнего устройства
            double uminlast = 17f; // В
            // The voltage limit below allows a drop of u0 minus this fixed 17.
            result.WriteParam(ParamNames.VoltageMinAtDevice, uminlast);

            //расчет максимальной длины линии по условию ограничения падения напряжения
            double lengthMaxOneLoop_VOLTAGE = (u0 - uminlast) / (wireParam.Resistance * 2 * totalCur) * 1000000.0f; // RC проводника, 2 петли, м --> км,
            // For example, u0 24, resistance 100 and total current 10000 give (24 - 17) / (100 * 2
            // * 10000) * 1e6 = 3.5. With zero current and u0 above 17, the result is positive
            // infinity, so it never wins the minimum below.
            result.WriteParam(ParamNames.LengthMaxDueToLoad, lengthMaxOneLoop_VOLTAGE);
            //от минимальной тепловой сопротивление меняется с 240Ом/км до 140 Ом/км
            double dropOneLoopAtmosTempLowLim = lengthMaxOneLoop_VOLTAGE * (140.0f / 238.0f);
            // The worst case scales the voltage limit by 140/238, about 0.588, so 3.5 becomes
            // about 2.06.
            result.WriteParam(ParamNames.LengthMaxDueToLoadWorstCase, dropOneLoopAtmosTempLowLim);

            //расчет максимальной длины линии по условию различения разомкнутой линии и линии в норме
            double lengthMaxOneLoop_DIFFERENT = (AnswWinMaxVoltDrop * 1000.0 / AnswWinCurrThreshold - totalZ) / (wireParam.Resistance * 2); // RC проводника, 2 петли, м --> км,

            // The open-line limit above is the allowed drop times 1000 over the current threshold,
            // minus the total isolator resistance, all over twice the conductor resistance. For
            // example, 8 * 1000 / 20 = 400, minus 0, over 200 gives 2. The standard case takes the
            // smallest of the open-line, RC and voltage limits.
            double calculatedStandartCase = lengthMaxOneLoop_DIFFERENT;
            if (lengthMaxTwoLoops_RC < calculatedStandartCase) calculatedStandartCase = lengthMaxTwoLoops_RC;
            if (lengthMaxOneLoop_VOLTAGE < calculatedStandartCase) calculatedStandartCase = lengthMaxOneLoop_VOLTAGE;

            // The worst case takes the same minimum, but uses the temperature-scaled voltage limit
            // in place of the plain one.
            double calculatedWorstCase = dropOneLoopAtmosTempLowLim;
            if (lengthMaxTwoLoops_RC < calculatedWorstCase) calculatedWorstCase = lengthMaxTwoLoops_RC;
            if (lengthMaxOneLoop_DIFFERENT < calculatedWorstCase) calculatedWorstCase = lengthMaxOneLoop_DIFFERENT;

            // Both results are capped at DISTANCE_LIMITATION, so a minimum of 5.2 is reported as
            // 4.0.
            if (calculatedWorstCase > DISTANCE_LIMITATION) calculatedWorstCase = DISTANCE_LIMITATION;
            if (calculatedStandartCase > DISTANCE_LIMITATION) calculatedStandartCase = DISTANCE_LIMITATION;
            result.WriteParam(ParamNames.LengthMaxWorstCase, calculatedWorstCase);
            result.WriteParam(ParamNames.LengthMaxStandartCase, calculatedStandartCase);
            return result;
        }

        /// <summary>
        /// Runs Calculate again and prints the raw doubles from GetParam. The lengths here are
        /// therefore not rounded the way the CalculateResult display getters round them.
        /// </summary>
        public static string GenerateReport(PanelData panel, WireParameters wireParam, DeviceInGrid[] devices)
        {
            CalculateResult result = Calculate(panel, wireParam, devices);

            var sb = new System.Text.StringBuilder();

            //заголовок
            sb.Append("**********************");
            sb.Append(Environment.NewLine);
            sb.Append("LOOP CALCULATOR REPORT");
            sb.Append(Environment.NewLine);
            sb.Append("**********************");
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);

            // параметры линии
            sb.Append(Properties.Resources.TabParamSystem);
            sb.Append(Environment.NewLine);

            sb.Append(panel.Name);
            sb.Append(Environment.NewLine);

            sb.Append(Properties.Resources.TavConductorResistance);
            sb.Append(Environment.NewLine);

            sb.Append(wireParam.Resistance);
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);

            sb.Append(Properties.Resources.TabCapacity);
            sb.Append(Environment.NewLine);

            sb.Append(wireParam.Capacitance);
            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);

            sb.Append(Properties.Resources.TabVoltage);
            sb.Append(Environment.NewLine);

            sb.Append(panel.Voltage);
            sb.Append(Environment.NewLine);

            sb.Append(Environment.NewLine);

            sb.Append(Environment.NewLine);
            //устройства в линии
            sb.Append(Environment.NewLine);
            sb.Append(Properties.Resources.TabSystemComposition);
            sb.Append(Environment.NewLine);
            // Each device line shows the quantity and name, plus the alarm marker from resources
            // for alarm entries.
            foreach (var device in devices)
            {
                sb.Append(device.Quantity);
                sb.Append(" ");
                sb.Append(device.Name);
                sb.Append(" ");
                if (device.IsAlarm) sb.Append(Properties.Resources.TabDeviceInAlarm);
                sb.Append(Environment.NewLine);
            }

            sb.Append(Environment.NewLine);
            sb.Append(Environment.NewLine);

            //результат расчета
            sb.Append(Properties.Resources.TabLineLength);
            sb.Append(Environment.NewLine);

            sb.Append(Environment.NewLine);
            sb.Append(Properties.Resources.TabTypical);
            sb.Append(Environment.NewLine);
            sb.Append(result.GetParam(ParamNames.LengthMaxStandartCase));
            sb.Append(Environment.NewLine);

            sb.Append(Environment.NewLine);
            sb.Append(Properties.Resources.TabMinimal);
            sb.Append(Environment.NewLine);
            sb.Append(result.GetParam(ParamNames.LengthMaxWorstCase));
            sb.Append(Environment.NewLine);
            
            return sb.ToString();
        }
    }
}
