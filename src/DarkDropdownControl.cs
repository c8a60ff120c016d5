/*
 * Provides a dark-themed selection box: a bordered text label with an arrow that opens a popup
 * list of clickable rows. Items are kept in three parallel sequences (display strings, optional
 * tags and row elements in the popup panel), and one index addresses all three. _selectedIndex
 * points into them and is -1 when nothing is selected. Clicking the box toggles the popup, and
 * clicking a row closes it and sets SelectedIndex, which updates the label, restyles the rows and
 * raises SelectionChanged. Because the popup stays open by itself, a preview handler on the
 * hosting window closes it when the user clicks outside both the box and the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace AutoShutdown.UI
{
    /// <summary>
    /// Koyu temaya uygun, stilize dropdown komponenti (Popup + Border tasarımı).
    /// </summary>
    public class DarkDropdownControl : UserControl
    {
        private Border _boxBorder;
        private TextBlock _lblText;
        private TextBlock _lblArrow;
        
        private Popup _popup;
        private Border _popupBorder;
        private StackPanel _itemsPanel;
        
        /// <summary>
        /// Display strings. _tags and the children of _itemsPanel are appended alongside them, so
        /// one index addresses all three.
        /// </summary>
        private List<string> _items;
        private List<object> _tags;
        private int _selectedIndex;
        
        /// <summary>
        /// Window whose PreviewMouseDown carries the outside-click handler. It is kept with that
        /// handler so Unloaded can detach exactly the same delegate.
        /// </summary>
        private Window _hostWindow;
        private System.Windows.Input.MouseButtonEventHandler _hostMouseDown;
        
        public event EventHandler SelectionChanged;
        
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            // Out-of-range values, including any value while the list is empty, are ignored
            // without error. An in-range value raises SelectionChanged even when it equals the
            // current index.
            set
            {
                if (value >= 0 && value < _items.Count)
                {
                    _selectedIndex = value;
                    _lblText.Text = _items[_selectedIndex];
                    HighlightSelectedItem();
                    if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
                }
            }
        }
        
        public string SelectedText
        {
            // Returns an empty string rather than throwing when nothing is selected, which is
            // index -1 after ClearItems.
            get { return (_selectedIndex >= 0 && _selectedIndex < _items.Count) ? _items[_selectedIndex] : ""; }
        }
        
        public object SelectedTag
        {
            get { return (_selectedIndex >= 0 && _selectedIndex < _tags.Count) ? _tags[_selectedIndex] : null; }
        }
        
        public DarkDropdownControl()
        {
            _items = new List<string>();
            _tags = new List<object>();
            
            BuildUI();
            // The popup has StaysOpen = true, so it never closes itself on outside clicks; this
            // window-level preview handler does that. It needs the hosting window, which is only
            // available once the control is loaded, and is removed again on unload.
            this.Loaded += (s, e) => {
                Window w = Window.GetWindow(this);
                if (w != null)
                {
                    _hostWindow = w;
                    w.PreviewMouseDown += _hostMouseDown = (ws, we) => {
                        if (_popup != null && _popup.IsOpen)
                        {
                            // GetPosition gives coordinates relative to each element, so a click
                            // is inside when both coordinates fall within 0..ActualWidth and
                            // 0..ActualHeight. For a 150×30 box, a click at (160, 10) is outside
                            // it.
                            Point p1 = we.GetPosition(_boxBorder);
                            bool clickedBox = p1.X >= 0 && p1.X <= _boxBorder.ActualWidth && p1.Y >= 0 && p1.Y <= _boxBorder.ActualHeight;
                            Point p2 = we.GetPosition(_popupBorder);
                            bool clickedPopup = p2.X >= 0 && p2.X <= _popupBorder.ActualWidth && p2.Y >= 0 && p2.Y <= _popupBorder.ActualHeight;
                            // Clicks on the box are left alone because this preview handler runs
                            // before the box's own MouseLeftButtonDown. Closing the popup here
                            // would let ToggleDropdown reopen it immediately.
                            if (!clickedBox && !clickedPopup)
                            {
                                _popup.IsOpen = false;
                            }
                        }
                    };
                }
            };
            this.Unloaded += (s, e) => {
                if (_hostWindow != null) _hostWindow.PreviewMouseDown -= _hostMouseDown;
                _hostWindow = null;
            };
        }
        
        private void BuildUI()
        {
            _boxBorder = new Border
            {
                Background = new SolidColorBrush(ModernTheme.BgInput),
                BorderBrush = new SolidColorBrush(ModernTheme.BorderSubtle),
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(6),
                Padding = new Thickness(10, 4, 8, 4),
                Cursor = System.Windows.Input.Cursors.Hand,
                VerticalAlignment = VerticalAlignment.Center
            };
            
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            
            _lblText = new TextBlock
            {
                Text = "",
                FontSize = 11.5,
                Foreground = new SolidColorBrush(ModernTheme.TextPrimary),
                VerticalAlignment = VerticalAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis
            };
            Grid.SetColumn(_lblText, 0);
            grid.Children.Add(_lblText);
            
            _lblArrow = new TextBlock
            {
                Text = " ▾",
                FontSize = 11,
                Foreground = new SolidColorBrush(ModernTheme.TextSecondary),
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(6, 0, 0, 0)
            };
            Grid.SetColumn(_lblArrow, 1);
            grid.Children.Add(_lblArrow);
            
            _boxBorder.Child = grid;
            
            _boxBorder.MouseEnter += (s, e) => {
                _boxBorder.BorderBrush = new SolidColorBrush(ModernTheme.BorderActive);
                _boxBorder.Background = new SolidColorBrush(ModernTheme.BgCardHover);
            };
            _boxBorder.MouseLeave += (s, e) => {
                // Keeps the active styling while the list is open. The popup's Closed handler
                // restores the normal look instead.
                if (_popup == null || !_popup.IsOpen)
                {
                    _boxBorder.BorderBrush = new SolidColorBrush(ModernTheme.BorderSubtle);
                    _boxBorder.Background = new SolidColorBrush(ModernTheme.BgInput);
                }
            };
            _boxBorder.MouseLeftButtonDown += (s, e) => {
                // Marks the click as handled so it does not continue bubbling once the box has
                // toggled the popup.
                e.Handled = true;
                ToggleDropdown();
            };
            
            _itemsPanel = new StackPanel();
            _popupBorder = new Border
            {
                Background = new SolidColorBrush(ModernTheme.BgCard),
                BorderBrush = new SolidColorBrush(ModernTheme.BorderSubtle),
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(8),
                Padding = new Thickness(4),
                Effect = new DropShadowEffect { Color = Colors.Black, Direction = 270, ShadowDepth = 4, Opacity = 0.6, BlurRadius = 10 },
                Child = _itemsPanel
            };
            
            // Places the popup directly below the box with a 3-pixel gap. AllowsTransparency lets
            // the rounded corners and the drop shadow render without an opaque rectangular
            // background.
            _popup = new Popup
            {
                PlacementTarget = _boxBorder,
                Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom,
                VerticalOffset = 3,
                AllowsTransparency = true,
                StaysOpen = true,
                Child = _popupBorder
            };
            
            _popup.Closed += (s, e) => {
                _boxBorder.BorderBrush = new SolidColorBrush(ModernTheme.BorderSubtle);
                _boxBorder.Background = new SolidColorBrush(ModernTheme.BgInput);
            };
            
            Grid root = new Grid();
            root.Children.Add(_boxBorder);
            root.Children.Add(_popup);
            this.Content = root;
        }
        
        public void ClearItems()
        {
            _items.Clear();
            _tags.Clear();
            _itemsPanel.Children.Clear();
            // After clearing, no item is selected until the next AddItem, which selects the new
            // first item.
            _selectedIndex = -1;
            if (_lblText != null) _lblText.Text = "";
        }
        
        public void AddItem(string text, object tag = null)
        {
            // The row's handlers below capture this position. It matches the lists because items
            // are only ever appended and are removed only all at once through ClearItems.
            int index = _items.Count;
            _items.Add(text);
            _tags.Add(tag);
            
            Border itemBorder = new Border
            {
                Background = Brushes.Transparent,
                CornerRadius = new CornerRadius(5),
                Padding = new Thickness(10, 6, 10, 6),
                Cursor = System.Windows.Input.Cursors.Hand,
                Margin = new Thickness(0, 1, 0, 1)
            };
            
            TextBlock itemText = new TextBlock
            {
                Text = text,
                FontSize = 11.5,
                Foreground = new SolidColorBrush(ModernTheme.TextPrimary),
                VerticalAlignment = VerticalAlignment.Center
            };
            itemBorder.Child = itemText;
            
            itemBorder.MouseEnter += (s, e) => {
                // The hover tint is a low-alpha color (40 of 255) laid over the popup background,
                // with white text.
                itemBorder.Background = new SolidColorBrush(Color.FromArgb(40, 31, 111, 235));
                itemText.Foreground = new SolidColorBrush(ModernTheme.TextWhite);
            };
            itemBorder.MouseLeave += (s, e) => {
                // When the pointer leaves, a row returns to the selected style if it holds the
                // current selection, and to the plain style otherwise.
                if (index == _selectedIndex)
                {
                    itemBorder.Background = new SolidColorBrush(Color.FromArgb(25, 56, 139, 253));
                    itemText.Foreground = new SolidColorBrush(ModernTheme.BorderActive);
                }
                else
                {
                    itemBorder.Background = Brushes.Transparent;
                    itemText.Foreground = new SolidColorBrush(ModernTheme.TextPrimary);
                }
            };
            
            itemBorder.MouseLeftButtonDown += (s, e) => {
                e.Handled = true;
                // The popup is closed before the selection changes, so SelectionChanged handlers
                // run with the list already hidden.
                _popup.IsOpen = false;
                SelectedIndex = index;
            };
            
            _itemsPanel.Children.Add(itemBorder);
            
            // The first item added is selected automatically by writing the field directly, so no
            // SelectionChanged event is raised for it.
            if (_items.Count == 1)
            {
                _selectedIndex = 0;
                _lblText.Text = text;
                HighlightSelectedItem();
            }
        }
        
        private void HighlightSelectedItem()
        {
            // Relies on the panel child at position i being the row for item i, which AddItem
            // guarantees by appending both together.
            for (int i = 0; i < _itemsPanel.Children.Count; i++)
            {
                Border b = _itemsPanel.Children[i] as Border;
                if (b != null)
                {
                    TextBlock t = b.Child as TextBlock;
                    if (i == _selectedIndex)
                    {
                        b.Background = new SolidColorBrush(Color.FromArgb(30, 56, 139, 253));
                        if (t != null) t.Foreground = new SolidColorBrush(ModernTheme.BorderActive);
                    }
                    else
                    {
                        b.Background = Brushes.Transparent;
                        if (t != null) t.Foreground = new SolidColorBrush(ModernTheme.TextPrimary);
                    }
                }
            }
        }
        
        private void ToggleDropdown()
        {
            if (_popup.IsOpen)
            {
                _popup.IsOpen = false;
            }
            else
            {
                // The list is at least as wide as the box and never narrower than 120. A 90-pixel
                // box gives 120, and a 200-pixel box gives 200.
                _popupBorder.MinWidth = Math.Max(120, _boxBorder.ActualWidth);
                // Rows are restyled on every opening so the popup shows the current selection
                // highlighted.
                HighlightSelectedItem();
                _popup.IsOpen = true;
                _boxBorder.BorderBrush = new SolidColorBrush(ModernTheme.BorderActive);
            }
        }
    }
}
