/*
 * Starts the WPF application. Main picks the thread's UI culture from the command-line arguments,
 * then creates App, sets its startup window and runs it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Text.RegularExpressions;

namespace MSL240Calc.MSL240Calc
{
    public class App : Application
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            this.StartupUri = new System.Uri("MSL240Calc/Window1.xaml", System.UriKind.Relative);
        }

        [STAThread]
        public static void Main(string[] args)
        {
            // Each pattern matches anywhere inside an argument and ignores case, so "-EN" or
            // "x-ru" also count.
            Regex isRUOptionPresent = new Regex("-ru", RegexOptions.IgnoreCase);
            Regex isENOptionPresent = new Regex("-en", RegexOptions.IgnoreCase);

            if (args.Length == 0) // exe executed from explorer
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("ru");
            else
            {
                // Arguments are checked in order and each match overwrites the culture, so the
                // last matching one wins. If no argument matches, the thread keeps its default UI
                // culture.
                for (int i = 0; i < args.Length; i++)
                {
                    if (isENOptionPresent.IsMatch(args[i]))
                        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                    else if (isRUOptionPresent.IsMatch(args[i]))
                        System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("ru");
                }
            }

            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
