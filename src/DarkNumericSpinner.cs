/*
 * Provides a dark-themed integer input made of a centered text box beside two small arrow buttons.
 * Its value is always clamped to the min and max passed to the constructor. The value can change
 * through typing, the Up and Down keys, the arrow buttons or the mouse wheel. Each path either
 * goes through the clamping Value setter or, while typing, clamps the field directly, and then
 * raises ValueChanged with the number. The text uses the constructor's numeric format string and
 * is rewritten to match the value when the box loses focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace AutoShutdown.UI
{
    /// <summary>
    /// Sadece geçerli sayıları kabul eden, yukarı/aşağı oklarını tasarımla bütünleştirmiş
    /// sayısal giriş kutusu.
    /// </summary>
    public class DarkNumericSpinner : Border
    {
        private TextBox _txtValue;
        private int _value;
        private int _min;
        private int _max = 999;
        private string _format = "0";

        public event Action<int> ValueChanged;

        public int Value
        {
            get { return _value; }
            set
            {
                // Clamps before storing, so with min 0 and max 59, setting 75 stores 59. The value
                // is then displayed through the format string, where format "00" would show 5 as
                // "05".
                _value = Math.Max(_min, Math.Min(_max, value));
                if (_txtValue != null)
                    _txtValue.Text = _value.ToString(this._format);
                if (ValueChanged != null)
                    ValueChanged(_value);
            }
        }

        public DarkNumericSpinner(int initial, int min, int max, double width = 72, string format = "0")
        {
            this._min = min;
            this._max = max;
            // The initial value is clamped the same way but assigned to the field, so construction
            // raises no ValueChanged.
            this._value = Math.Max(min, Math.Min(max, initial));
            this._format = format;

            this.Width = width;
            this.Height = 40;
            this.Background = new SolidColorBrush(ModernTheme.BgInput);
            this.BorderBrush = new SolidColorBrush(ModernTheme.BorderSubtle);
            this.BorderThickness = new Thickness(1);
            this.CornerRadius = new CornerRadius(7);

            Grid mainGrid = new Grid();
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(22) });

            _txtValue = new TextBox()
            {
                Text = _value.ToString(_format),
                FontSize = 16,
                FontWeight = System.Windows.FontWeights.SemiBold,
                Foreground = new SolidColorBrush(ModernTheme.TextWhite),
                CaretBrush = new SolidColorBrush(ModernTheme.TextWhite),
                SelectionBrush = new SolidColorBrush(ModernTheme.SuccessHover),
                SelectionOpacity = 0.55,
                Background = Brushes.Transparent,
                BorderThickness = new Thickness(0),
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = VerticalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Center,
                FontFamily = new System.Windows.Media.FontFamily("Segoe UI, Arial, sans-serif"),
                Padding = new Thickness(2, 0, 0, 0)
            };
            // The first click into an unfocused box is swallowed and replaced by focus plus
            // select-all. The user can then type over the whole number instead of placing a caret
            // inside it.
            _txtValue.PreviewMouseLeftButtonDown += (s, e) => {
                if (!_txtValue.IsKeyboardFocusWithin)
                {
                    e.Handled = true;
                    _txtValue.Focus();
                    _txtValue.SelectAll();
                }
            };
            _txtValue.GotKeyboardFocus += (s, e) => { this.BorderBrush = new SolidColorBrush(ModernTheme.SuccessHover); _txtValue.SelectAll(); };
            _txtValue.LostKeyboardFocus += (s, e) => { this.BorderBrush = new SolidColorBrush(ModernTheme.BorderSubtle); };
            // Rejects any typed text that does not parse as an integer, so letters and signs such
            // as '-' never reach the box.
            _txtValue.PreviewTextInput += (s, e) => { int val; e.Handled = !int.TryParse(e.Text, out val); };
            // Typing updates _value immediately but leaves the text as typed. With max 99,
            // entering 150 sets _value to 99 while the box still shows 150. Empty or unparsable
            // text leaves _value unchanged.
            _txtValue.TextChanged += (s, e) =>
            {
                int num;
                if (int.TryParse(_txtValue.Text, out num))
                {
                    _value = Math.Max(_min, Math.Min(_max, num));
                    if (ValueChanged != null) ValueChanged(_value);
                }
            };
            // Commits the value when focus is lost. A number goes through the setter, which clamps
            // it and rewrites the text, so 150 becomes 99. Anything else is replaced by the last
            // stored value.
            _txtValue.LostFocus += (s, e) =>
            {
                int num;
                if (int.TryParse(_txtValue.Text, out num)) { Value = num; }
                else { _txtValue.Text = _value.ToString(_format); }
            };
            _txtValue.KeyDown += (s, e) =>
            {
                // Up and Down step by one through the clamping setter. Return moves focus to the
                // next control, which triggers the LostFocus commit.
                if (e.Key == Key.Up) { Value += 1; _txtValue.SelectAll(); e.Handled = true; }
                else if (e.Key == Key.Down) { Value -= 1; _txtValue.SelectAll(); e.Handled = true; }
                else if (e.Key == Key.Return) { _txtValue.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)); }
            };
            Grid.SetColumn(_txtValue, 0);
            mainGrid.Children.Add(_txtValue);

            Grid arrowsGrid = new Grid();
            arrowsGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            arrowsGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            Button btnUp = CreateArrowButton("▲", () => Value += 1);
            Grid.SetRow(btnUp, 0);
            arrowsGrid.Children.Add(btnUp);

            Button btnDown = CreateArrowButton("▼", () => Value -= 1);
            Grid.SetRow(btnDown, 1);
            arrowsGrid.Children.Add(btnDown);

            Grid.SetColumn(arrowsGrid, 1);
            mainGrid.Children.Add(arrowsGrid);

            this.Child = mainGrid;

            // Each wheel event moves the value by exactly one, whatever the size of Delta.
            this.MouseWheel += (s, e) => { if (e.Delta > 0) Value += 1; else Value -= 1; };
        }

        private Button CreateArrowButton(string arrow, Action onClick)
        {
            // The buttons are not focusable, so clicking them leaves keyboard focus and any
            // selection in the text box.
            var btn = new Button()
            {
                Content = arrow,
                FontSize = 9.5,
                Foreground = new SolidColorBrush(ModernTheme.TextSecondary),
                Background = new SolidColorBrush(ModernTheme.BgCardHover),
                BorderThickness = new Thickness(0),
                Cursor = Cursors.Hand,
                Padding = new Thickness(0),
                Focusable = false
            };
            btn.MouseEnter += (s, e) => { btn.Foreground = new SolidColorBrush(ModernTheme.TextWhite); };
            btn.MouseLeave += (s, e) => { btn.Foreground = new SolidColorBrush(ModernTheme.TextSecondary); };
            btn.Click += (s, e) => { onClick(); };
            return btn;
        }
    }
}
