using System.Globalization;
using AutoShutdown.Models;

namespace AutoShutdown.Services
{
    /// <summary>
    /// Arayüz metinlerini geçerli dilde (Türkçe / İngilizce) veren yardımcı sınıf.
    /// </summary>
    public static class LanguageService
    {
        // Starts from the system's UI language: Turkish there, English everywhere else.
        public static AppLanguage CurrentLanguage { get; set; } =
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "tr" ? AppLanguage.Turkish : AppLanguage.English;

        public static string T(string turkish, string english)
        {
            return CurrentLanguage == AppLanguage.Turkish ? turkish : english;
        }

        // Read through T each time, so each text follows a later language change.
        public static string WarningBadge => T("UYARI", "WARNING");
        public static string WarningTipMute => T("Uyarı sesini kapat / aç", "Mute / unmute the warning sound");
        public static string WarningHeader => T("Zamanlanmış işlem başlamak üzere!", "A scheduled action is about to run!");
        public static string WarningActionLabel => T("Aksiyon:", "Action:");
        public static string WarningCountdownLabel => T("saniye içinde gerçekleşecek", "seconds until it runs");
        public static string WarningSoundMuted => T("🔇 Ses kapalı", "🔇 Muted");
        public static string WarningSoundOn => T("🔊 Ses açık", "🔊 Sound on");
    }
}
