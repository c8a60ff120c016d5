/*
 * A WPF input control for a time of day, with hours, minutes and seconds shown as three two-digit
 * text boxes and up/down arrow buttons beside them. Typing, the arrow buttons, the mouse wheel and
 * the Up/Down keys all change a segment's text, either by direct editing or through AdjustTime and
 * the clamping property setters. Text changes raise TimeChanged through OnTimeChanged, which the
 * Time setter silences while it writes all three segments. _selectedField records which box last
 * received keyboard focus, and the buttons and wheel act on that segment.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AutoShutdown.UI
{
    public class DarkTimeSpinner : Border
    {
        private TextBox _txtHours;
        private TextBox _txtMinutes;
        private TextBox _txtSeconds;
        /// <summary>
        /// Starts at 0, so the buttons and the wheel adjust hours until some box has received
        /// focus.
        /// </summary>
        private int _selectedField = 0; // 0=H, 1=M, 2=S
        /// <summary>
        /// True only inside the Time setter, so its three segment writes end in a single
        /// TimeChanged.
        /// </summary>
        private bool _suppressTimeChanged;
        public event Action TimeChanged;

        public int Hours
        {
            // Reads the text on each call: empty or non-numeric text reads as 0 and out-of-range
            // values are clamped, so "75" reads as 23 while the box still shows "75".
            get { int v; return int.TryParse(_txtHours.Text, out v) ? Math.Max(0, Math.Min(23, v)) : 0; }
            // Clamps, then writes two-digit text: 7 becomes "07" and 30 becomes "23".
            set { _txtHours.Text = Math.Max(0, Math.Min(23, value)).ToString("00"); OnTimeChanged(); }
        }

        public int Minutes
        {
            get { int v; return int.TryParse(_txtMinutes.Text, out v) ? Math.Max(0, Math.Min(59, v)) : 0; }
            set { _txtMinutes.Text = Math.Max(0, Math.Min(59, value)).ToString("00"); OnTimeChanged(); }
        }

        public int Seconds
        {
            get { int v; return int.TryParse(_txtSeconds.Text, out v) ? Math.Max(0, Math.Min(59, v)) : 0; }
            set { _txtSeconds.Text = Math.Max(0, Math.Min(59, value)).ToString("00"); OnTimeChanged(); }
        }

        public TimeSpan Time
        {
            get { return new TimeSpan(Hours, Minutes, Seconds); }
            // TimeSpan.Hours is the hour part of the day only, so days are dropped: 1.02:03:04 is
            // shown as 02:03:04.
            set { _suppressTimeChanged = true; Hours = value.Hours; Minutes = value.Minutes; Seconds = value.Seconds; _suppressTimeChanged = false; OnTimeChanged(); }
        }

        /// <summary>
        /// The initial values are formatted but not clamped, so h = 30 shows "30" until that box
        /// loses focus.
        /// </summary>
        public DarkTimeSpinner(int h = 6, int m = 15, int sec = 0, double width = 145)
        {
            Width = width;
            Height = 40;
            Background = new SolidColorBrush(ModernTheme.BgInput);
            BorderBrush = new SolidColorBrush(ModernTheme.BorderSubtle);
            BorderThickness = new Thickness(1);
            CornerRadius = new CornerRadius(7);

            var grid = new Grid();
            // The digits share the stretching column, and the arrow buttons get a fixed 22-unit
            // column.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new System.Windows.GridLength(22) });

            var sp = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment = System.Windows.VerticalAlignment.Stretch };
            _txtHours = CreateSegmentBox(h.ToString("00"), 0);
            _txtMinutes = CreateSegmentBox(m.ToString("00"), 1);
            _txtSeconds = CreateSegmentBox(sec.ToString("00"), 2);
            sp.Children.Add(_txtHours);
            sp.Children.Add(CreateColon());
            sp.Children.Add(_txtMinutes);
            sp.Children.Add(CreateColon());
            sp.Children.Add(_txtSeconds);
            Grid.SetColumn(sp, 0);
            grid.Children.Add(sp);

            // Arrow buttons (right side)
            var arrows = new Grid();
            arrows.RowDefinitions.Add(new RowDefinition { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });
            arrows.RowDefinitions.Add(new RowDefinition { Height = new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) });
            var btnUp = CreateArrowButton("▲", delegate { AdjustTime(1); });
            var btnDown = CreateArrowButton("▼", delegate { AdjustTime(-1); });
            Grid.SetRow(btnUp, 0);
            Grid.SetRow(btnDown, 1);
            arrows.Children.Add(btnUp);
            arrows.Children.Add(btnDown);
            Grid.SetColumn(arrows, 1);
            grid.Children.Add(arrows);

            Child = grid;

            // Only the sign of Delta is used, so one wheel event always moves the value by exactly
            // one step.
            this.MouseWheel += delegate(object s, MouseWheelEventArgs e)
            {
                AdjustTime(e.Delta > 0 ? 1 : -1);
            };
        }

        private TextBox CreateSegmentBox(string init, int fieldIndex)
        {
            var txt = new TextBox
            {
                Text = init, Width = 34, MaxLength = 2,
                FontSize = 16, FontWeight = System.Windows.FontWeights.SemiBold,
                Foreground = new SolidColorBrush(ModernTheme.TextWhite),
                CaretBrush = new SolidColorBrush(ModernTheme.TextWhite),
                SelectionBrush = new SolidColorBrush(ModernTheme.SuccessHover),
                SelectionOpacity = 0.55,
                Background = Brushes.Transparent, BorderThickness = new Thickness(0),
                TextAlignment = System.Windows.TextAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                FontFamily = new FontFamily("Segoe UI, Arial, sans-serif")
            };
            // On the first click into an unfocused box, the click is swallowed so no caret is
            // placed, and all text is selected so the next digit replaces it.
            txt.PreviewMouseLeftButtonDown += delegate(object s, MouseButtonEventArgs e)
            {
                if (!txt.IsKeyboardFocusWithin)
                {
                    e.Handled = true;
                    txt.Focus();
                    txt.SelectAll();
                }
            };
            // Gaining focus decides which segment AdjustTime changes, and the border is
            // highlighted until focus leaves.
            txt.GotKeyboardFocus += delegate(object s, KeyboardFocusChangedEventArgs e) { _selectedField = fieldIndex; BorderBrush = new SolidColorBrush(ModernTheme.SuccessHover); txt.SelectAll(); };
            txt.LostKeyboardFocus += delegate(object s, KeyboardFocusChangedEventArgs e) { BorderBrush = new SolidColorBrush(ModernTheme.BorderSubtle); };
            txt.PreviewTextInput += delegate(object s, TextCompositionEventArgs e)
            {
                int dummy;
                // Input that is not a number is rejected, so letters and separators never reach
                // the box.
                if (!int.TryParse(e.Text, out dummy)) { e.Handled = true; return; }

                // When both digits are present, the typed digit overwrites the one at the caret.
                if (txt.SelectionLength == 0 && txt.Text.Length >= 2)
                {
                    // Overwrite example: with "07" and the caret at 0, typing 3 gives "37" and the
                    // caret moves to 1. With the caret at 1 or 2, typing 5 gives "05". With a
                    // selection or fewer than two digits, normal insertion runs, limited by
                    // MaxLength 2.
                    int caret = txt.CaretIndex;
                    char typed = e.Text[0];
                    if (caret <= 0)
                    {
                        txt.Text = typed.ToString() + txt.Text[1];
                        txt.CaretIndex = 1;
                    }
                    else
                    {
                        txt.Text = txt.Text[0].ToString() + typed;
                        txt.CaretIndex = 2;
                    }
                    e.Handled = true;
                }
            };
            txt.TextChanged += delegate(object s, TextChangedEventArgs e) { OnTimeChanged(); };
            // Normalizes on leaving the box: "7" becomes "07", "99" in minutes becomes "59", and
            // empty text becomes "00".
            txt.LostFocus += delegate(object s, RoutedEventArgs e)
            {
                int v;
                if (int.TryParse(txt.Text, out v))
                {
                    int max = (fieldIndex == 0) ? 23 : 59;
                    txt.Text = Math.Max(0, Math.Min(max, v)).ToString("00");
                }
                else txt.Text = "00";
                OnTimeChanged();
            };
            txt.KeyDown += delegate(object s, KeyEventArgs e)
            {
                // The focused box is the selected field, so AdjustTime changes this box's value.
                // Reselecting lets the next typed digit replace the whole value.
                if (e.Key == System.Windows.Input.Key.Up) { AdjustTime(1); txt.SelectAll(); e.Handled = true; }
                else if (e.Key == System.Windows.Input.Key.Down) { AdjustTime(-1); txt.SelectAll(); e.Handled = true; }
                else if (e.Key == System.Windows.Input.Key.Return)
                {
                    // Return moves focus to the next element, which also runs the LostFocus
                    // normalization.
                    txt.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
                    e.Handled = true;
                }
            };
            return txt;
        }

        private TextBlock CreateColon()
        {
            return new TextBlock
            {
                Text = ":", FontSize = 16, FontWeight = System.Windows.FontWeights.SemiBold,
                Foreground = new SolidColorBrush(ModernTheme.TextMuted),
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Margin = new Thickness(1, 0, 1, 0)
            };
        }

        /// <summary>
        /// Values wrap within their own segment and never carry over: 23 + 1 gives 0 hours and 59 +
        /// 1 gives 0 minutes, and the hours stay the same.
        /// </summary>
        private void AdjustTime(int delta)
        {
            if (_selectedField == 0)
            {
                // In C# the % operator keeps the sign of the left operand, so 0 - 1 gives -1 % 24
                // = -1, and adding 24 gives 23.
                int h = (Hours + delta) % 24; if (h < 0) h += 24; Hours = h;
                if (_txtHours.IsKeyboardFocusWithin) _txtHours.SelectAll();
            }
            else if (_selectedField == 1)
            {
                int m = (Minutes + delta) % 60; if (m < 0) m += 60; Minutes = m;
                if (_txtMinutes.IsKeyboardFocusWithin) _txtMinutes.SelectAll();
            }
            else
            {
                int s = (Seconds + delta) % 60; if (s < 0) s += 60; Seconds = s;
                if (_txtSeconds.IsKeyboardFocusWithin) _txtSeconds.SelectAll();
            }
        }

        private Button CreateArrowButton(string arrow, Action onClick)
        {
            // Focusable is false so that clicking an arrow leaves keyboard focus, and with it
            // _selectedField and the selection, in the current box.
            var btn = new Button
            {
                Content = arrow, FontSize = 9.5, Foreground = new SolidColorBrush(ModernTheme.TextSecondary),
                Background = new SolidColorBrush(ModernTheme.BgCardHover),
                BorderThickness = new Thickness(0), Cursor = System.Windows.Input.Cursors.Hand,
                Padding = new Thickness(0),
                Focusable = false
            };
            btn.MouseEnter += delegate(object s, System.Windows.Input.MouseEventArgs e) { btn.Foreground = new SolidColorBrush(ModernTheme.TextWhite); };
            btn.MouseLeave += delegate(object s, System.Windows.Input.MouseEventArgs e) { btn.Foreground = new SolidColorBrush(ModernTheme.TextSecondary); };
            // The action supplied by the constructor runs on each click; here it calls AdjustTime
            // with +1 or -1.
            btn.Click += delegate(object s, RoutedEventArgs e) { onClick(); };
            return btn;
        }

        /// <summary>
        /// With no subscribers, or during the Time setter, nothing is raised.
        /// </summary>
        private void OnTimeChanged() { if (!_suppressTimeChanged && TimeChanged != null) TimeChanged(); }
    }
}
