/*
 * Shows a frameless, always-on-top countdown window before a shutdown or restart action, and
 * reports the user's choice back through callbacks given to the constructor. The constructor
 * stores the callbacks and a clamped second count, calls BuildUI to create every control in code,
 * then calls UpdateMuteButtonVisual to paint the mute pill, and finally starts a one-second
 * DispatcherTimer. Each tick lowers _remainingSeconds, refreshes the large number and the progress
 * bar, beeps during the last ten seconds unless muted, and closes the window when the count
 * reaches zero. The mute flag is shared by the tick handler, the pill's click handler and
 * SetMutedExternal. Postponing closes the window and passes the chosen delay to _onPostpone, while
 * cancelling only invokes _onCancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using AutoShutdown.Models;
using AutoShutdown.Services;

namespace AutoShutdown.UI
{
    /// <summary>
    /// Kapatma / yeniden başlatma öncesi geri sayım uyarı penceresi.
    /// v3.0: Mute toggle, ertele, progress bar, son 10sn sesli uyarı.
    /// </summary>
    public class WarningWindow : Window
    {
        /// <summary>
        /// These controls are created by BuildUI and updated later by the tick handler and the mute
        /// logic. They are null until BuildUI runs, which is why the tick handler and
        /// UpdateMuteButtonVisual check them before use.
        /// </summary>
        private TextBlock _countdownText;
        private TextBlock _actionBadgeText;
        private ProgressBar _progressBar;
        private DarkDropdownControl _delayCombo;
        private Border _btnMute;
        private TextBlock _lblMuteText;
        private DispatcherTimer _timer;
        /// <summary>
        /// _remainingSeconds drops by one on every tick. _totalSeconds keeps the starting value and
        /// becomes the progress bar's Maximum, so the bar shrinks from full to empty.
        /// </summary>
        private int _remainingSeconds;
        private int _totalSeconds;
        /// <summary>
        /// Read on every tick to decide whether to beep. It is changed by the pill click and by
        /// SetMutedExternal.
        /// </summary>
        private bool _isMuted;

        /// <summary>
        /// Any of these callbacks may be null, so every invocation uses the null-conditional call.
        /// </summary>
        private Action _onCancel;
        private Action<int> _onPostpone;
        private Action<bool> _onMuteChanged;

        public WarningWindow(int remainingSeconds, string actionName, Action onCancel, Action<int> onPostpone, bool isMuted = false, Action<bool> onMuteChanged = null)
        {
            // Clamping to at least 1 keeps the progress bar's Maximum positive and guarantees one
            // tick before closing. For example, an input of 0 or -5 becomes 1, so the window shows
            // 1 and closes on the first tick one second later.
            _remainingSeconds = Math.Max(1, remainingSeconds);
            _totalSeconds = _remainingSeconds;
            _onCancel = onCancel;
            _onPostpone = onPostpone;
            _isMuted = isMuted;
            _onMuteChanged = onMuteChanged;

            Title = LanguageService.T("BRARENEX Auto Shutdown Uyarısı", "BRARENEX Auto Shutdown Warning");
            Width = 556;
            // The width is fixed and the height follows the content, so the wrapping countdown
            // label can make the window taller.
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;
            // WPF only accepts AllowsTransparency together with WindowStyle.None. With the
            // transparent background and the card's 12-pixel margin, this lets the drop shadow
            // draw around the card with no system frame or title bar.
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            FontFamily = new System.Windows.Media.FontFamily("Segoe UI, Arial, sans-serif");
            TextOptions.SetTextFormattingMode(this, TextFormattingMode.Display);
            TextOptions.SetTextRenderingMode(this, TextRenderingMode.ClearType);

            // A failure to load the logo is swallowed, so the window still opens with the default
            // icon.
            try
            {
                var logo = AppAssets.GetAppLogo();
                if (logo != null) Icon = logo;
            }
            catch { }

            // With no title bar, pressing anywhere on the window drags it. The Pressed check
            // matters because DragMove throws when the left button is not down.
            MouseLeftButtonDown += (s, e) =>
            {
                if (e.ButtonState == MouseButtonState.Pressed)
                    DragMove();
            };

            // UpdateMuteButtonVisual must run after BuildUI, because it returns early while
            // _btnMute and _lblMuteText are still null.
            BuildUI(actionName);
            UpdateMuteButtonVisual();

            // A DispatcherTimer created here raises Tick on this window's UI thread, so the
            // handler can change controls directly.
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _timer.Tick += (s, e) =>
            {
                // Worked example from 12: the first tick shows 11 with no beep. The ticks that
                // show 10 down to 1 each beep when not muted. The tick that reaches 0 shows 0,
                // stops the timer and closes without a beep. Math.Max keeps the display and bar
                // value from going below zero.
                _remainingSeconds--;
                if (_countdownText != null) _countdownText.Text = Math.Max(0, _remainingSeconds).ToString();
                if (_progressBar != null) _progressBar.Value = Math.Max(0, _remainingSeconds);

                if (_remainingSeconds <= 0)
                {
                    _timer.Stop();
                    // Reaching zero only closes the window and invokes no callback. OnClosed then
                    // stops the timer again.
                    Close();
                }
                else if (_remainingSeconds <= 10 && !_isMuted)
                {
                    // Son 10 saniye: her saniye kısa sesli uyarı.
                    try { System.Media.SystemSounds.Beep.Play(); } catch { }
                }
            };
            // The first tick fires one second after Start, so the starting number stays visible
            // for a full second.
            _timer.Start();

            // İlk açılışta dikkat çekmek için tek bir Exclamation sesi.
            if (!_isMuted)
            {
                // Sound failures are swallowed so they cannot stop the window from opening.
                try { System.Media.SystemSounds.Exclamation.Play(); } catch { }
            }
        }

        /// <summary>Mute durumunu dışarıdan (örn. Ayarlar'dan) güncelle.</summary>
        public void SetMutedExternal(bool muted)
        {
            // Unlike the pill click, this does not call _onMuteChanged, so an outside change is
            // not reported back. The new value takes effect from the next tick.
            _isMuted = muted;
            UpdateMuteButtonVisual();
        }

        /// <summary>
        /// Builds the visual tree: a transparent outer grid holds a bordered card, and the card's
        /// three-row grid holds the header, the icon-and-countdown body, and the button row. It
        /// also assigns the fields that the timer and mute logic update later, so it must run
        /// before they are used.
        /// </summary>
        private void BuildUI(string actionName)
        {
            var outerGrid = new Grid();

            // ShadowDepth 0 puts the blur evenly around the card, so Direction causes no visible
            // offset.
            var mainCard = new Border
            {
                Background = new SolidColorBrush(ModernTheme.BgWindow),
                BorderBrush = new SolidColorBrush(ModernTheme.Danger),
                BorderThickness = new Thickness(1.5),
                CornerRadius = new CornerRadius(0),
                Margin = new Thickness(12),
                Padding = new Thickness(22, 18, 22, 20),
                Effect = new DropShadowEffect
                {
                    Color = Colors.Black,
                    Direction = 270,
                    ShadowDepth = 0,
                    Opacity = 0.75,
                    BlurRadius = 18
                }
            };

            var contentGrid = new Grid();
            // Header and button rows size to their content, and the body row takes whatever height
            // remains.
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto }); // Header
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }); // Body
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto }); // Buttons

            // --- HEADER ---
            var headerGrid = new Grid { Margin = new Thickness(0, 0, 0, 16) };
            // The star column takes the free width for the badge, which pushes the auto-sized mute
            // pill to the right edge.
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // Sol: WARNING badge.
            var warningTag = new Border
            {
                Background = new SolidColorBrush(Color.FromArgb(28, 218, 54, 51)),
                BorderBrush = new SolidColorBrush(Color.FromArgb(90, 218, 54, 51)),
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(6),
                Padding = new Thickness(9, 4, 9, 4),
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Child = new TextBlock
                {
                    Text = LanguageService.WarningBadge,
                    FontSize = 10.5,
                    FontWeight = FontWeights.Bold,
                    Foreground = new SolidColorBrush(ModernTheme.DangerHover)
                }
            };
            Grid.SetColumn(warningTag, 0);
            headerGrid.Children.Add(warningTag);

            // Sağ: Ses toggle butonu (pill).
            _btnMute = new Border
            {
                CornerRadius = new CornerRadius(14),
                BorderThickness = new Thickness(1),
                Padding = new Thickness(11, 4, 11, 4),
                Cursor = Cursors.Hand,
                VerticalAlignment = VerticalAlignment.Center,
                ToolTip = LanguageService.WarningTipMute
            };
            _lblMuteText = new TextBlock
            {
                FontSize = 11.5,
                FontWeight = FontWeights.SemiBold,
                VerticalAlignment = VerticalAlignment.Center
            };
            _btnMute.Child = _lblMuteText;

            // Lowering opacity on hover is the pill's only hover feedback, because a Border has no
            // button template.
            _btnMute.MouseEnter += (s, e) => _btnMute.Opacity = 0.85;
            _btnMute.MouseLeave += (s, e) => _btnMute.Opacity = 1.0;
            // Marking the event handled stops it from bubbling to the window's handler, so
            // clicking the pill toggles sound without starting a DragMove. The new state is
            // repainted first, then reported through _onMuteChanged.
            _btnMute.MouseLeftButtonDown += (s, e) =>
            {
                e.Handled = true;
                _isMuted = !_isMuted;
                UpdateMuteButtonVisual();
                _onMuteChanged?.Invoke(_isMuted);
            };

            Grid.SetColumn(_btnMute, 1);
            headerGrid.Children.Add(_btnMute);

            Grid.SetRow(headerGrid, 0);
            contentGrid.Children.Add(headerGrid);

            // --- BODY ---
            var bodyGrid = new Grid
            {
                VerticalAlignment = VerticalAlignment.Center
            };
            bodyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            bodyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var iconBorder = new Border
            {
                Width = 88,
                Height = 88,
                CornerRadius = new CornerRadius(18),
                Background = new SolidColorBrush(ModernTheme.BgCard),
                BorderBrush = new SolidColorBrush(Color.FromArgb(140, 218, 54, 51)),
                BorderThickness = new Thickness(1.5),
                Margin = new Thickness(0, 0, 20, 0),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                ClipToBounds = true
            };

            // appLogoLoaded stays false both when GetAppLogo returns null and when it throws, so
            // either case falls back to the text glyph below.
            bool appLogoLoaded = false;
            try
            {
                var appLogo = AppAssets.GetAppLogo();
                if (appLogo != null)
                {
                    var iconImage = new Image
                    {
                        Source = appLogo,
                        Width = 72,
                        Height = 72,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center,
                        SnapsToDevicePixels = true
                    };

                    // The logo is always drawn at 72x72 whatever its source size, so high-quality
                    // scaling is requested.
                    RenderOptions.SetBitmapScalingMode(iconImage, BitmapScalingMode.HighQuality);
                    iconBorder.Child = iconImage;
                    appLogoLoaded = true;
                }
            }
            catch { }

            if (!appLogoLoaded)
            {
                iconBorder.Child = new TextBlock
                {
                    Text = "⏰",
                    FontSize = 44,
                    Foreground = new SolidColorBrush(ModernTheme.TextPrimary),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center
                };
            }
            Grid.SetColumn(iconBorder, 0);
            bodyGrid.Children.Add(iconBorder);

            var textPanel = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Center
            };

            // Ana uyarı başlığı.
            var mainTitle = new TextBlock
            {
                Text = LanguageService.WarningHeader,
                FontSize = 15.5,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(ModernTheme.DangerHover),
                Margin = new Thickness(0, 0, 0, 6)
            };
            textPanel.Children.Add(mainTitle);

            // Aksiyon satırı: "Aksiyon: [BADGE]"
            var actionLine = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 6)
            };

            actionLine.Children.Add(new TextBlock
            {
                Text = LanguageService.WarningActionLabel,
                FontSize = 12.5,
                Foreground = new SolidColorBrush(ModernTheme.TextSecondary),
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 8, 0)
            });

            // The action name is shown exactly as passed in. The field is assigned only here.
            _actionBadgeText = new TextBlock
            {
                Text = actionName,
                FontSize = 12.0,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(ModernTheme.TextWhite),
                VerticalAlignment = VerticalAlignment.Center
            };
            var actionBadge = new Border
            {
                Background = new SolidColorBrush(Color.FromArgb(40, 218, 54, 51)),
                BorderBrush = new SolidColorBrush(Color.FromArgb(120, 218, 54, 51)),
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(5),
                Padding = new Thickness(8, 2, 8, 2),
                VerticalAlignment = VerticalAlignment.Center,
                Child = _actionBadgeText
            };
            actionLine.Children.Add(actionBadge);

            textPanel.Children.Add(actionLine);

            // "şunun için" satırı — <saniye> [TEXT] ile (iki ayrı renk) etiketleme.
            var countdownLine = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 8)
            };

            // Geri sayım sayısı: büyük.
            _countdownText = new TextBlock
            {
                Text = _remainingSeconds.ToString(),
                FontSize = 42.0,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(ModernTheme.TextWhite),
                VerticalAlignment = VerticalAlignment.Center,
                FontFamily = new System.Windows.Media.FontFamily("Segoe UI, Arial, sans-serif"),
                Margin = new Thickness(0, 0, 10, 0)
            };
            // The large number starts at the clamped _remainingSeconds and is rewritten by every
            // tick.
            countdownLine.Children.Add(_countdownText);

            // Bottom alignment with an 8-pixel bottom margin places the label near the base of the
            // large number. It wraps at 280 pixels, which can make the window taller.
            var countdownLabel = new TextBlock
            {
                Text = LanguageService.WarningCountdownLabel,
                FontSize = 12.0,
                Foreground = new SolidColorBrush(ModernTheme.TextMuted),
                VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(0, 0, 0, 8),
                TextWrapping = TextWrapping.Wrap,
                MaxWidth = 280
            };
            countdownLine.Children.Add(countdownLabel);

            textPanel.Children.Add(countdownLine);

            // Progress bar — geri sayım ilerlemesini görsel olarak gösterir.
            _progressBar = new ProgressBar
            {
                Height = 5,
                Minimum = 0,
                Maximum = _totalSeconds,
                Value = _remainingSeconds,
                Template = CreateRoundedProgressTemplate()
            };
            // Maximum and Value both start at the clamped total, so the bar begins full. Each tick
            // lowers Value by one until it reaches 0.
            textPanel.Children.Add(_progressBar);

            Grid.SetColumn(textPanel, 1);
            bodyGrid.Children.Add(textPanel);

            Grid.SetRow(bodyGrid, 1);
            contentGrid.Children.Add(bodyGrid);

            // --- BUTTONS ---
            var buttonsGrid = new Grid { Margin = new Thickness(0, 18, 0, 0) };
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            // Sol: Ertele paneli — [DropDown ComboBox] + [Ertele Butonu]
            var postponePanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                VerticalAlignment = VerticalAlignment.Center
            };

            // Each AddItem pairs a label with a minute count. The Postpone handler reads only
            // SelectedIndex, not these stored values.
            _delayCombo = new DarkDropdownControl
            {
                Width = 112,
                Height = 36,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 8, 0)
            };
            _delayCombo.AddItem(LanguageService.T("5 dakika", "5 minutes"), 5);
            _delayCombo.AddItem(LanguageService.T("10 dakika", "10 minutes"), 10);
            _delayCombo.AddItem(LanguageService.T("15 dakika", "15 minutes"), 15);
            _delayCombo.AddItem(LanguageService.T("30 dakika", "30 minutes"), 30);
            _delayCombo.AddItem(LanguageService.T("1 saat", "1 hour"), 60);
            // Index 1 preselects the 10-minute entry, which matches the fallback delay in the
            // Postpone handler.
            _delayCombo.SelectedIndex = 1;
            postponePanel.Children.Add(_delayCombo);

            var btnPostpone = new Button
            {
                Content = LanguageService.T("⏳ Ertele", "⏳ Postpone"),
                Width = 96,
                Height = 36,
                FontSize = 12,
                FontWeight = FontWeights.SemiBold,
                Foreground = new SolidColorBrush(ModernTheme.TextWhite),
                Cursor = Cursors.Hand,
                Template = CreateActionButtonTemplate("#21262D", "#30363D", "#30363D", "#388BFD")
            };
            btnPostpone.Click += (s, e) =>
            {
                // The timer is stopped and the window closed before the callback runs, so no
                // further ticks or beeps happen while the caller handles the postponement.
                // SelectedIndex is still readable after Close.
                _timer.Stop();
                Close();
                // This index-to-minutes mapping repeats the AddItem values and depends on their
                // order. For example, index 3 passes 30, while any other index, such as -1 with
                // nothing selected, keeps the default of 10.
                int delay = 10;
                switch (_delayCombo.SelectedIndex)
                {
                    case 0: delay = 5; break;
                    case 1: delay = 10; break;
                    case 2: delay = 15; break;
                    case 3: delay = 30; break;
                    case 4: delay = 60; break;
                }
                _onPostpone?.Invoke(delay);
            };
            postponePanel.Children.Add(btnPostpone);

            Grid.SetColumn(postponePanel, 0);
            buttonsGrid.Children.Add(postponePanel);

            // Sağ: İptal butonu
            var btnCancel = new Button
            {
                Content = LanguageService.T("✕  Hemen İptal Et", "✕  Cancel Immediately"),
                Width = 175,
                Height = 36,
                FontSize = 12.5,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(ModernTheme.TextWhite),
                Cursor = Cursors.Hand,
                Template = CreateActionButtonTemplate("#DA3633", "#F85149", "#DA3633", "#F85149")
            };
            // Cancel only invokes _onCancel. Unlike Postpone, this handler does not stop the timer
            // or close the window.
            btnCancel.Click += (s, e) =>
            {
                _onCancel?.Invoke();
            };
            Grid.SetColumn(btnCancel, 1);
            buttonsGrid.Children.Add(btnCancel);

            Grid.SetRow(buttonsGrid, 2);
            contentGrid.Children.Add(buttonsGrid);

            mainCard.Child = contentGrid;
            outerGrid.Children.Add(mainCard);
            // The window's content is set only here, after the whole tree is assembled.
            this.Content = outerGrid;
        }

        /// <summary>Ses butonu görünümünü muted durumuna göre yeniden çiz.</summary>
        private void UpdateMuteButtonVisual()
        {
            // Returns silently if BuildUI has not created the pill yet, which is why the
            // constructor calls this only after BuildUI.
            if (_btnMute == null || _lblMuteText == null) return;
            // New brushes are made on each call, so repeated toggling replaces the pill's colours
            // and text in full instead of changing shared brushes.
            if (_isMuted)
            {
                _btnMute.Background = new SolidColorBrush(Color.FromArgb(40, 218, 54, 51));
                _btnMute.BorderBrush = new SolidColorBrush(ModernTheme.Danger);
                _lblMuteText.Text = LanguageService.WarningSoundMuted;
                _lblMuteText.Foreground = new SolidColorBrush(ModernTheme.DangerHover);
            }
            else
            {
                _btnMute.Background = new SolidColorBrush(ModernTheme.BgCardHover);
                _btnMute.BorderBrush = new SolidColorBrush(ModernTheme.BorderSubtle);
                _lblMuteText.Text = LanguageService.WarningSoundOn;
                _lblMuteText.Foreground = new SolidColorBrush(ModernTheme.TextPrimary);
            }
        }

        /// <summary>
        /// The template is parsed from XAML at runtime. WPF's ProgressBar finds the parts named
        /// PART_Track and PART_Indicator and sets the indicator's width to (Value −
        /// Minimum)/(Maximum − Minimum) of the track width. For example, with Maximum 60 and Value
        /// 15 the indicator covers a quarter of the track. Left alignment makes it shrink toward
        /// the left edge.
        /// </summary>
        private static ControlTemplate CreateRoundedProgressTemplate()
        {
            string xaml = @"
            <ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'
                             xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'
                             TargetType='ProgressBar'>
                <Grid x:Name='TemplateRoot'>
                    <Border x:Name='PART_Track' Background='#161B22' CornerRadius='2.5'/>
                    <Border x:Name='PART_Indicator' Background='#DA3633' CornerRadius='2.5' HorizontalAlignment='Left'/>
                </Grid>
            </ControlTemplate>";
            return (ControlTemplate)System.Windows.Markup.XamlReader.Parse(xaml);
        }

        /// <summary>
        /// Each call parses a fresh template, so every button gets its own instance. The four
        /// strings are placed directly into XAML attributes and must be valid brush values such as
        /// "#RRGGBB", or Parse throws. While the mouse is over the button, the trigger swaps in the
        /// hover background and border.
        /// </summary>
        private static ControlTemplate CreateActionButtonTemplate(string bgHex, string hoverBgHex, string borderHex, string hoverBorderHex)
        {
            string xaml = $@"
            <ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'
                             xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'
                             TargetType='Button'>
                <Border x:Name='BtnBorder' Background='{bgHex}' BorderBrush='{borderHex}' BorderThickness='1' CornerRadius='6'>
                    <ContentPresenter HorizontalAlignment='Center' VerticalAlignment='Center' RecognizesAccessKey='True'/>
                </Border>
                <ControlTemplate.Triggers>
                    <Trigger Property='IsMouseOver' Value='True'>
                        <Setter TargetName='BtnBorder' Property='Background' Value='{hoverBgHex}'/>
                        <Setter TargetName='BtnBorder' Property='BorderBrush' Value='{hoverBorderHex}'/>
                    </Trigger>
                </ControlTemplate.Triggers>
            </ControlTemplate>";
            // The template's root Border is named BtnBorder so the IsMouseOver trigger setters can
            // target it. The ContentPresenter shows the Button's Content centred.
            return (ControlTemplate)System.Windows.Markup.XamlReader.Parse(xaml);
        }

        /// <summary>
        /// Stopping the timer here covers every way the window can close, so no tick runs against a
        /// closed window. Stopping an already stopped timer, as after the zero tick or Postpone,
        /// has no effect.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            _timer?.Stop();
            base.OnClosed(e);
        }
    }
}
