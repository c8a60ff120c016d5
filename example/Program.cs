/*
 * Builds one dark window stacking a time spinner, a seconds spinner, an action dropdown, an
 * optional logo and a button that opens the warning window. Each control's change event only
 * writes the new value to the console. The seconds spinner and dropdown are read when the button
 * is clicked, so each warning uses the values set at that moment.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AutoShutdown.Services;
using AutoShutdown.UI;

namespace AutoShutdown.Example
{
    /// <summary>
    /// Kütüphanenin kontrollerini ve uyarı penceresini tek pencerede gösteren kısa örnek.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF needs the main thread to be single-threaded apartment; without this attribute,
        /// creating the window throws.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            var panel = new StackPanel { Margin = new Thickness(20) };

            var timeSpinner = new DarkTimeSpinner();
            timeSpinner.TimeChanged += () => Console.WriteLine("Time: " + timeSpinner.Time);
            panel.Children.Add(timeSpinner);

            // Seconds the warning counts down from.
            var secondsSpinner = new DarkNumericSpinner(30, 1, 600) { Margin = new Thickness(0, 10, 0, 0) };
            // ValueChanged hands over the new value, while TimeChanged above passes nothing and
            // the handler reads Time itself.
            secondsSpinner.ValueChanged += value => Console.WriteLine("Seconds: " + value);
            panel.Children.Add(secondsSpinner);

            var actionDropdown = new DarkDropdownControl { Width = 160, Height = 36, Margin = new Thickness(0, 10, 0, 0) };
            // The label is resolved once here, so it stays in the language that was current at
            // startup.
            actionDropdown.AddItem(LanguageService.T("Bilgisayarı kapat", "Shut down"), "shutdown");
            actionDropdown.AddItem(LanguageService.T("Yeniden başlat", "Restart"), "restart");
            // Logs the visible label, not the key given as AddItem's second argument.
            actionDropdown.SelectionChanged += (s, e) => Console.WriteLine("Action: " + actionDropdown.SelectedText);
            panel.Children.Add(actionDropdown);

            var logo = AppAssets.GetBrinoRoLogo();
            // A null logo is skipped, so the window still opens without the asset.
            if (logo != null) panel.Children.Add(new Image { Source = logo, Height = 48, Margin = new Thickness(0, 10, 0, 0) });

            var showWarning = new Button { Content = LanguageService.T("Uyarıyı göster", "Show warning"), Margin = new Thickness(0, 10, 0, 0) };
            showWarning.Click += (s, e) =>
            {
                // Declared first so the cancel lambda can capture it; a lambda in the variable's
                // own initializer could not use the unassigned local.
                WarningWindow warning = null;
                // The postpone callback only logs and leaves the window open; only cancel closes
                // it.
                warning = new WarningWindow(secondsSpinner.Value, actionDropdown.SelectedText,
                    () => { Console.WriteLine("Cancelled"); warning.Close(); },
                    minutes => Console.WriteLine("Postponed: " + minutes + " min"),
                    onMuteChanged: muted => Console.WriteLine("Muted: " + muted));
                // Show is non-modal, so repeated clicks open several warnings and the main window
                // stays usable.
                warning.Show();
            };
            panel.Children.Add(showWarning);

            var window = new Window
            {
                Title = "AutoShutdown.UI",
                SizeToContent = SizeToContent.WidthAndHeight,
                Background = new SolidColorBrush(ModernTheme.BgWindow),
                Content = panel
            };
            // Runs the message loop and blocks until the application shuts down.
            app.Run(window);
        }
    }
}
