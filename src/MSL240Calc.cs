#pragma warning disable IDE0017 // Simplify object initialization
#pragma warning disable IDE0044 // Add readonly modifier
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable SYSLIB0011

#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;



#endregion

namespace MSL240Calc
{

	namespace MSL240Calc
	{
		namespace Properties
		{
			[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
			[DebuggerNonUserCode]
			[CompilerGenerated]
			internal class Resources
			{
				private static ResourceManager resourceMan;

				[EditorBrowsable(EditorBrowsableState.Advanced)]
				internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("MSL240Calc.Properties.Resources", typeof(Resources).Assembly));

#pragma warning disable RS0030 // Do not use banned APIs
				[EditorBrowsable(EditorBrowsableState.Advanced)]
				internal static CultureInfo Culture { get; set; }
#pragma warning restore RS0030 // Do not use banned APIs

				internal static string BslDevices => ResourceManager.GetString("BslDevices", Culture);

				internal static string Cables => ResourceManager.GetString("Cables", Culture);

				internal static string BslDevicesEN => ResourceManager.GetString("BslDevicesEN", Culture);

				internal static string CablesEN => ResourceManager.GetString("CablesEN", Culture);

				internal static string VersionHeader => ResourceManager.GetString("VersionHeader", Culture);

				internal static string TabParamSystem => ResourceManager.GetString("TabParamSystem", Culture);

				internal static string TabVoltage => ResourceManager.GetString("TabVoltage", Culture);

				internal static string TabDeviceInAlarm => ResourceManager.GetString("TabDeviceInAlarm", Culture);

				internal static string TabLineLength => ResourceManager.GetString("TabLineLength", Culture);

				internal static string TavConductorResistance => ResourceManager.GetString("TavConductorResistance", Culture);

				internal static string TabCapacity => ResourceManager.GetString("TabCapacity", Culture);

				internal static string TabSystemComposition => ResourceManager.GetString("TabSystemComposition", Culture);

				internal static string TabMinimal => ResourceManager.GetString("TabMinimal", Culture);

				internal static string TabTypical => ResourceManager.GetString("TabTypical", Culture);
			}

			[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
			internal sealed class Settings : System.Configuration.ApplicationSettingsBase
			{
				public static Settings Default
				{
					get;
				} = (Settings)System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());
			}
		}

		public class Window1 : Window, System.Windows.Markup.IComponentConnector
		{
			#region Loading
			public Window1()
			{
				InitializeComponent();
				CurrentNum = 1;

				try
				{
					LoadData.LoadBslDevices(out BslDevices);
					LoadData.LoadBsiCables(out Cables);
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
					Environment.Exit(-1);
				}

				aboutProgramTextBlock.Text = $"MSL240 \r\n{Properties.Resources.VersionHeader} {AssemblyVersion}";


				DevicesComboBox.Items.Clear();
				foreach (KeyValuePair<string, DeviceData> item in BslDevices)
				{
					_ = DevicesComboBox.Items.Add(item.Key);
				}

				DevicesComboBox.SelectedIndex = 0;
				CableTypeComboBox.Items.Clear();
				CableParamComboBox.Items.Clear();
				foreach (KeyValuePair<string, WireData> item in Cables)
				{
					_ = CableTypeComboBox.Items.Add(item.Key);
				}

				CableTypeComboBox.SelectedIndex = 0;

				Panel = new PanelData("default", 300, 300, 36, 10, 300, true, 35, 7, ConstLoopCalc.MAX_DEVICES_ON_LOOP);
				CalcResult = new CalculateResult();
				LoadResults(CalcResult);
			}
			#endregion
			public string AssemblyTitle
			{
				get
				{
					object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), inherit: false);
					if(attributes.Length != 0)
					{
						AssemblyTitleAttribute assemblyTitleAttribute = (AssemblyTitleAttribute)attributes[0];
						if(assemblyTitleAttribute.Title != "")
							return assemblyTitleAttribute.Title;
					}

					return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
				}
			}

			public string AssemblyVersion => Assembly.GetExecutingAssembly().GetName().Version?.ToString()+".";

			public string AssemblyDescription
			{
				get
				{
					object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), inherit: false);
					if(attributes.Length == 0)
						return "";
					return ((AssemblyDescriptionAttribute)attributes[0]).Description;
				}
			}

			public string AssemblyProduct
			{
				get
				{
					object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), inherit: false);
					if(attributes.Length == 0)
						return "";
					return ((AssemblyProductAttribute)attributes[0]).Product;
				}
			}

			public string AssemblyCopyright
			{
				get
				{
					object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), inherit: false);
					if(attributes.Length == 0)
						return "";
					return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
				}
			}

			public string AssemblyCompany
			{
				get
				{
					object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), inherit: false);
					if(attributes.Length == 0)
						return "";
					return ((AssemblyCompanyAttribute)attributes[0]).Company;
				}
			}

			private int CurrentNum
			{
				get
				{
					return MyCurrentNum;
				}
				set
				{
					MyCurrentNum = value;
					QuantityTextBox.Text = value.ToString();
				}
			}

			public ObservableCollection<DeviceInGrid> DevCollection => _DevCollection;

			#region private data
			public ObservableCollection<DeviceInGrid> _DevCollection = new ObservableCollection<DeviceInGrid>();
			private readonly Dictionary<string, DeviceData> BslDevices;
			private readonly Dictionary<string, WireData> Cables;

			private CalculateResult CalcResult;

			private int MyCurrentNum;
			private PanelData Panel;

			private WireParameters SelectedWireParam;

			#endregion
			#region controls
			internal Grid MainGrid;
			internal Grid UpperGrid;
			internal Grid DevicesCableGrid;
			internal GroupBox DevicesGroupBox;
			internal ComboBox DevicesComboBox;
			internal Grid DevicesQuantityGrid;
			internal TextBox QuantityTextBox;
			internal Button DevicePlusButton;
			internal Button DeviceMinusButton;
			internal CheckBox IsDeviceActivatedCheckBox;
			internal Grid SystemSaveLoadButtons;
			internal Button SaveSystemButton;
			internal Button LoadSystemButton;
			internal Button ClearSystemButton;
			internal GroupBox CableGroupBox;
			internal Grid CableGrid;
			internal Label CableParameterLabel;
			internal ComboBox CableTypeComboBox;
			internal ComboBox CableParamComboBox;
			internal TextBox CableResistTextBox;
			internal TextBox CableCapacityTextBox;
			internal ListView DevicesList;
			internal GridViewColumn DeviceNameColumn;
			internal GridViewColumn DeviceNumColumn;
			internal GroupBox ResultsGroupBox;
			internal Grid ResultsGrid;
			internal TextBlock TotalCurrentTextBlock;
			internal TextBlock MinimalLengthTextBlock;
			internal TextBlock TypicalLengthTextBlock;
			internal Button ReportButton;
			internal TextBlock aboutProgramTextBlock;
			private bool _contentLoaded;
			#endregion
			#region buttons and events
			private void AddButtonClick(object sender, RoutedEventArgs e)
			{
				string selectedDevice = DevicesComboBox.SelectedValue.ToString();
				if(!int.TryParse(QuantityTextBox.Text, out int quantity) || quantity < 1)
					return;

				if(IsDeviceActivatedCheckBox.IsChecked == null)
					return;

				bool isDeviceActivated = IsDeviceActivatedCheckBox.IsChecked.Value;

				int currentAddressNumber = 0;
				int currentNumOfDevicesInAlarm = 0;

				foreach(DeviceInGrid item in _DevCollection)
				{
					currentAddressNumber += item.GetTotalAddressUse();
					if(item.IsAlarm)
						currentNumOfDevicesInAlarm += item.Quantity;
				}

				if(currentAddressNumber >= Panel.AddressNumberMax)
					return;

				int remainingAddressNumber = Panel.AddressNumberMax - currentAddressNumber;

				DeviceInGrid d = new DeviceInGrid(BslDevices[selectedDevice], quantity, isDeviceActivated);


				if(isDeviceActivated && d.AlarmLimited)
					if(currentNumOfDevicesInAlarm >= Panel.MaxNumOfSensorsInAlarm)
						return;

				if(remainingAddressNumber < d.GetTotalAddressUse())
				{
					int newQuantity = remainingAddressNumber / d.AddressUse;
					d.Quantity = newQuantity;
					quantity = newQuantity;
				}

				if(d.IsAlarm && d.AlarmLimited)
				{
					remainingAddressNumber = Panel.MaxNumOfSensorsInAlarm - currentNumOfDevicesInAlarm;
					if(remainingAddressNumber < d.Quantity)
					{
						int newQuantity = remainingAddressNumber;
						d.Quantity = newQuantity;
						quantity = newQuantity;
					}
				}


				bool isMerged = false;
				foreach(DeviceInGrid item in _DevCollection)
				{
					isMerged = item.Merge(d);
					if(isMerged)
					{
						break;
					}
				}
				if(!isMerged)
					_DevCollection.Add(d);

				_ = Calculate();

			}

			private void RemoveButtonClick(object sender, RoutedEventArgs e)
			{
				if(_DevCollection.Count < 1)
					return;

				string selectedDevice = DevicesComboBox.SelectedValue.ToString();
				if(!int.TryParse(QuantityTextBox.Text, out int quantity) || quantity < 1)
					return;
				if(IsDeviceActivatedCheckBox.IsChecked == null)
					return;
				bool isDeviceActivated = IsDeviceActivatedCheckBox.IsChecked.Value;

				DeviceInGrid d = new DeviceInGrid(BslDevices[selectedDevice], quantity, isDeviceActivated);

				foreach(DeviceInGrid item in _DevCollection)
					if(item.RemoveDevices(d))
					{
						if(item.Quantity > 0)
						{
							break;
						}
						_ = _DevCollection.Remove(item);
						break;
					}

				_ = Calculate();
			}

			private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
			{
				if(int.TryParse(QuantityTextBox.Text, out int cn))
					CurrentNum = cn;
			}

			private void CableTypeComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
			{
				WireData cables = Cables[CableTypeComboBox.SelectedValue.ToString()];
				string[] parametersList = cables.GetParametersList();

				CableParameterLabel.Content = cables.ParameterName;
				CableParamComboBox.Items.Clear();
				foreach(string item in parametersList)
					_ = CableParamComboBox.Items.Add(item);

				CableParamComboBox.SelectedIndex = 0;
			}

			private CalculateResult Calculate()
			{
				if(Panel == null || SelectedWireParam == null || _DevCollection.Count == 0)
				{
					CalcResult = new CalculateResult();
					LoadResults(CalcResult);
					return CalcResult;
				}

				CalcResult = LineCalculate.Calculate(Panel, SelectedWireParam, _DevCollection.ToArray());
				LoadResults(CalcResult);
				return CalcResult;
			}

			private void LoadResults(CalculateResult cr)
			{
				TypicalLengthTextBlock.Text = cr.GetLengthTypical;
				MinimalLengthTextBlock.Text = cr.GetLengthMinimal;
				TotalCurrentTextBlock.Text = cr.GetCurrentTotal;
				double total = cr.GetParam(ParamNames.CurrentTotal);
				if(double.IsNaN(total))
					return;

				if(total > Panel.MaxCurrentMa * 1000)
				{
					TotalCurrentTextBlock.Background = new SolidColorBrush(Color.FromArgb(110, 255, 0, 0));
					return;
				}

				TotalCurrentTextBlock.Background = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
			}


			private void CableParamComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
			{
				if(CableParamComboBox.SelectedItem == null || CableTypeComboBox.SelectedItem == null)
					return;

				CableResistTextBox.Text = string.Empty;
				CableCapacityTextBox.Text = string.Empty;

				SelectedWireParam = null;

				WireData cable = Cables[CableTypeComboBox.SelectedItem.ToString()];
				if(cable == null)
					return;

				WireParameters param = cable.GetWireParameter(CableParamComboBox.SelectedItem.ToString());
				if(param == null)
					return;

				CableResistTextBox.Text = param.Resistance.ToString();
				CableCapacityTextBox.Text = param.Capacitance.ToString();

				CableCapacityTextBox.IsReadOnly = !cable.IsCableDataManual;
				CableResistTextBox.IsReadOnly = !cable.IsCableDataManual;

				SelectedWireParam = param;
				_ = Calculate();

			}

			private void DevicesList_SizeChanged(object sender, SizeChangedEventArgs e)
			{
				DeviceNameColumn.Width = 0.85 * DevicesList.ActualWidth;
				DeviceNumColumn.Width = 0.14 * DevicesList.ActualWidth;
			}

			private void DevicePlusButton_Click(object sender, RoutedEventArgs e) => CurrentNum++;

			private void DeviceMinusButton_Click(object sender, RoutedEventArgs e)
			{
				if(CurrentNum > 1)
					CurrentNum--;
			}

			private void ClearSystemButton_Click(object sender, RoutedEventArgs e)
			{
				_DevCollection.Clear();
				_ = Calculate();
			}

			private void ReportButton_Click(object sender, RoutedEventArgs e)
			{
				_ = MessageBox.Show(LineCalculate.GenerateReport(Panel, SelectedWireParam, _DevCollection.ToArray()));
			}
			private void SaveSystemButtonClick(object sender, RoutedEventArgs e)
			{
				XmlDocument doc = new XmlDocument();
				_ = doc.AppendChild(doc.CreateElement("MSL240Calc", "urn:1"));
				Panel.WriteDataToXML(ref doc);

				WireData cable = Cables[CableTypeComboBox.SelectedItem.ToString()];
				if(cable == null)
					return;

				if(cable.GetWireParameter(CableParamComboBox.SelectedItem.ToString()) == null)
					return;

				cable.WriteDataToXML(doc, CableParamComboBox.SelectedItem.ToString());

				foreach(DeviceInGrid device in _DevCollection)
					device.WriteDataToXML(doc);

				Calculate().WriteDataToXML(ref doc);

				doc.Save("data.xml");
			}
			private void LoadSystemButtonClick(object sender, RoutedEventArgs e)
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.Load("data.xml");

					Panel = PanelData.LoadDataFromXML(doc.GetElementsByTagName("PanelData")[0]);

					XmlNode cableNode = doc.GetElementsByTagName("Cable_parameters")[0];
					WireData.LoadDataFromXML(cableNode, out string cableType, out string param);
					CableParamComboBox.SelectedIndex = 0;
					CableTypeComboBox.SelectedItem = cableType;
					CableParamComboBox.SelectedItem = param;
					if(Cables[cableType].IsCableDataManual)
					{
						CableResistTextBox.Text = cableNode.Attributes["Resistance"].Value;
						CableCapacityTextBox.Text = cableNode.Attributes["Capacitance"].Value;
					}
					_DevCollection.Clear();

					foreach(XmlNode item in doc.GetElementsByTagName("Devices"))
					{
						DeviceInGrid d = DeviceInGrid.LoadDataFromXML(item, BslDevices);
						_DevCollection.Add(d);
					}
				}
				catch(Exception ex)
				{
					_ = MessageBox.Show(ex.Message);
				}

				_ = Calculate();
			}

			private void DevicesListSelectionChanged(object sender, SelectionChangedEventArgs e)
			{
				if(!(DevicesList.SelectedItem is DeviceInGrid row))
					return;

				DevicesComboBox.SelectedItem = row.Name;
				QuantityTextBox.Text = row.Quantity.ToString();
				IsDeviceActivatedCheckBox.IsChecked = row.IsAlarm;
			}

			private void DevicesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
			{
				DeviceData device = BslDevices[DevicesComboBox.SelectedItem.ToString()];

				IsDeviceActivatedCheckBox.IsEnabled = device.HasAlarmMode;
				IsDeviceActivatedCheckBox.IsChecked = device.AlarmLimited;
			}

			private void CableCapacityTextBox_TextChanged(object sender, TextChangedEventArgs e)
			{
				if(!(sender is TextBox t) || SelectedWireParam == null)
					return;

				if(!t.IsEnabled)
					return;

				SelectedWireParam.SetCapacitance(t.Text);

				_ = Calculate();
			}

			private void CableResistTextBox_TextChanged(object sender, TextChangedEventArgs e)
			{
				if(!(sender is TextBox t) || SelectedWireParam == null)
					return;

				if(!t.IsEnabled)
					return;

				SelectedWireParam.SetResistance(t.Text);

				_ = Calculate();
			}
			#endregion

			/// <summary>
			/// InitializeComponent
			/// </summary>
			[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
			[DebuggerNonUserCode()]
			[CompilerGenerated()]
			public void InitializeComponent()
			{
				if(_contentLoaded)
				{
					return;
				}
				_contentLoaded = true;
				Uri resourceLocater = new Uri("/MSL240Calc;component/msl240calc/window1.xaml", System.UriKind.Relative);

				System.Windows.Application.LoadComponent(this, resourceLocater);
			}

			[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
			[DebuggerNonUserCode()]
			[CompilerGenerated()]
			[EditorBrowsable(EditorBrowsableState.Never)]
			void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
			{
				switch (connectionId)
				{
				case 1:
					this.MainGrid = ((System.Windows.Controls.Grid)(target));
					return;
				case 2:
					this.UpperGrid = ((System.Windows.Controls.Grid)(target));
					return;
				case 3:
					this.DevicesCableGrid = ((System.Windows.Controls.Grid)(target));
					return;
				case 4:
					this.DevicesGroupBox = ((System.Windows.Controls.GroupBox)(target));
					return;
				case 5:
					this.DevicesComboBox = ((System.Windows.Controls.ComboBox)(target));
					this.DevicesComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.DevicesComboBox_SelectionChanged);
					return;
				case 6:
					this.DevicesQuantityGrid = ((System.Windows.Controls.Grid)(target));
					return;
				case 7:
					this.QuantityTextBox = ((System.Windows.Controls.TextBox)(target));
					this.QuantityTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.TextBox_TextChanged);
					return;
				case 8:
					this.DevicePlusButton = ((System.Windows.Controls.Button)(target));
					this.DevicePlusButton.Click += new System.Windows.RoutedEventHandler(this.DevicePlusButton_Click);
					return;
				case 9:
					this.DeviceMinusButton = ((System.Windows.Controls.Button)(target));
					this.DeviceMinusButton.Click += new System.Windows.RoutedEventHandler(this.DeviceMinusButton_Click);
					return;
				case 10:
					this.IsDeviceActivatedCheckBox = ((System.Windows.Controls.CheckBox)(target));
					return;
				case 11:
					System.Windows.Controls.Button AddButtonItem = ((System.Windows.Controls.Button)(target));
					AddButtonItem.Click += new System.Windows.RoutedEventHandler(this.AddButtonClick);
					return;
				case 12:
					System.Windows.Controls.Button RemoveButton = ((System.Windows.Controls.Button)(target));
					RemoveButton.Click += new System.Windows.RoutedEventHandler(this.RemoveButtonClick);
					return;
				case 13:
					this.SystemSaveLoadButtons = ((System.Windows.Controls.Grid)(target));
					return;
				case 14:
					this.SaveSystemButton = ((System.Windows.Controls.Button)(target));
					this.SaveSystemButton.Click += new System.Windows.RoutedEventHandler(this.SaveSystemButtonClick);
					return;
				case 15:
					this.LoadSystemButton = ((System.Windows.Controls.Button)(target));
					this.LoadSystemButton.Click += new System.Windows.RoutedEventHandler(this.LoadSystemButtonClick);
					return;
				case 16:
					this.ClearSystemButton = ((System.Windows.Controls.Button)(target));
					this.ClearSystemButton.Click += new System.Windows.RoutedEventHandler(this.ClearSystemButton_Click);
					return;
				case 17:
					this.CableGroupBox = ((System.Windows.Controls.GroupBox)(target));
					return;
				case 18:
					this.CableGrid = ((System.Windows.Controls.Grid)(target));
					return;
				case 19:
					this.CableParameterLabel = ((System.Windows.Controls.Label)(target));
					return;
				case 20:
					this.CableTypeComboBox = ((System.Windows.Controls.ComboBox)(target));
					this.CableTypeComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.CableTypeComboBoxSelectionChanged);
					return;
				case 21:
					this.CableParamComboBox = ((System.Windows.Controls.ComboBox)(target));
					this.CableParamComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.CableParamComboBoxSelectionChanged);
					return;
				case 22:
					this.CableResistTextBox = ((System.Windows.Controls.TextBox)(target));
					this.CableResistTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CableResistTextBox_TextChanged);
					return;
				case 23:
					this.CableCapacityTextBox = ((System.Windows.Controls.TextBox)(target));
					this.CableCapacityTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.CableCapacityTextBox_TextChanged);
					return;
				case 24:
					this.DevicesList = ((System.Windows.Controls.ListView)(target));
					this.DevicesList.SizeChanged += new System.Windows.SizeChangedEventHandler(this.DevicesList_SizeChanged);
					this.DevicesList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.DevicesListSelectionChanged);
					return;
				case 25:
					this.DeviceNameColumn = ((System.Windows.Controls.GridViewColumn)(target));
					return;
				case 26:
					this.DeviceNumColumn = ((System.Windows.Controls.GridViewColumn)(target));
					return;
				case 27:
					this.ResultsGroupBox = ((System.Windows.Controls.GroupBox)(target));
					return;
				case 28:
					this.ResultsGrid = ((System.Windows.Controls.Grid)(target));
					return;
				case 29:
					this.TotalCurrentTextBlock = ((System.Windows.Controls.TextBlock)(target));
					return;
				case 30:
					this.MinimalLengthTextBlock = ((System.Windows.Controls.TextBlock)(target));
					return;
				case 31:
					this.TypicalLengthTextBlock = ((System.Windows.Controls.TextBlock)(target));
					return;
				case 32:
					this.ReportButton = ((System.Windows.Controls.Button)(target));
					this.ReportButton.Click += new System.Windows.RoutedEventHandler(this.ReportButton_Click);
					return;
				case 33:
					this.aboutProgramTextBlock = ((System.Windows.Controls.TextBlock)(target));
					return;
				}
				this._contentLoaded = true;
			}
		}

		class WireData
		{
			public string Name { get; }
			public string ParameterName { get; }
			public bool IsCableDataManual { get; }

			private readonly Dictionary<string, WireParameters> ParametersSet;

			public WireData(string name, string parameterName, Dictionary<string, WireParameters> parametersSet)
			{
				Name = name;
				ParameterName = parameterName;
				ParametersSet = parametersSet;

				if(parameterName == "_")
					IsCableDataManual = true;
			}

			public string[] GetParametersList() => ParametersSet.Keys.ToArray();
			public WireParameters GetWireParameter(string param) => ParametersSet[param];

			public const string XML_NAME = "Cable_parameters";

			public void WriteDataToXML(XmlDocument doc, string param)
			{
				XmlElement data = doc.CreateElement(XML_NAME);
				data.SetAttribute("Name", Name);
				data.SetAttribute("Parameter", param);
				data.SetAttribute("Resistance", ParametersSet[param].Resistance.ToString());
				data.SetAttribute("Capacitance", ParametersSet[param].Capacitance.ToString());

				_ = doc.ChildNodes[0].AppendChild(data);
			}

			public static void LoadDataFromXML(XmlNode node, out string cableType, out string param)
			{
				cableType = node.Attributes["Name"].Value;
				param = node.Attributes["Parameter"].Value;
			}

		}

		class WireParameters
		{
			public WireParameters(double resistance, double capacitance)
			{
				Resistance = resistance;
				Capacitance = capacitance;
			}

			public double Resistance { get; private set; }
			public double Capacitance { get; private set; }

			public void SetCapacitance(string s)
			{
				if(double.TryParse(s, out double d))
					if(d > 0)
						Capacitance = d;
			}

			public void SetResistance(string s)
			{
				if(double.TryParse(s, out double d))
					if(d > 0)
						Resistance = d;
			}
		}

		internal static class ConstLoopCalc
		{
			#region loop constanst 
			public const float MAX_TOL_TAU_IN_BIT = 0.1f;
			public const float REDUCED_VOLTAGE_BATTERY_LOW = 1;
			public const int MIN_VOLTAGE_FOR_25_MA_OUTPUT = 2; // V
			public const float MIN_VOLTAGE_AT_DEVICE_INPUT = 15;    // V
			public const float WORST_CASE_SAFETY_MARGIN = 0.58823526f;
			public const float ABSOLUTE_MAX_LENGTH = 6;
			public const float BIT_WIDE_TO_BIT_SHORT_RATIO = 2.2f;
			public const byte FRAME_BITS = 37;
			public const float ISOLATOR_IMPEDANCE_OHM = 0.1f;
			public const int MAX_DEVICES_ON_LOOP = 240;

			#endregion
			
		}

		public enum ParamNames
		{
			TauPerKm,
			LengthMaxDueToRC,
			LengthMaxDueToLoad,
			LengthMaxDueToLoadWorstCase,
			LengthMaxDueToAnswerReading,
			LengthMaxStandartCase,
			LengthMaxWorstCase,
			BitStrettoUsFisso,
			CurrentLevelMa,
			CurrentTotal,
			VoltageMaxDropAnswWindow,
			MaxDelayRC,
			VoltageDropDevice,
			BitWide,
			TotalLowTime,
			VoltageMinAtDevice,
			CapacitanceLoad,
			ImpendanceTotalDeviceIsolators
		}
	}
}
#pragma warning restore IDE0017 // Simplify object initialization
#pragma warning restore IDE0044 // Add readonly modifier
#pragma warning restore IDE1006 // Naming Styles
#pragma warning restore SYSLIB0011
