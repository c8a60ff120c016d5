/*
 * Sets the static CurrentLanguage to Turkish and then to English, checking that T and
 * WarningActionLabel follow it. For T, the first argument is returned in Turkish and the second in
 * English.
 */
using AutoShutdown.Models;
using AutoShutdown.Services;
using Xunit;

namespace AutoShutdown.UI.Tests
{
    public class LanguageServiceTests
    {
        [Fact]
        public void TextsFollowTheCurrentLanguage()
        {
            var original = LanguageService.CurrentLanguage;
            try
            {
                LanguageService.CurrentLanguage = AppLanguage.Turkish;
                Assert.Equal("5 dakika", LanguageService.T("5 dakika", "5 minutes"));
                Assert.Equal("Aksiyon:", LanguageService.WarningActionLabel);

                LanguageService.CurrentLanguage = AppLanguage.English;
                Assert.Equal("5 minutes", LanguageService.T("5 dakika", "5 minutes"));
                Assert.Equal("Action:", LanguageService.WarningActionLabel);
            }
            finally
            {
                // CurrentLanguage is shared static state, so it is restored even if an assertion
                // throws.
                LanguageService.CurrentLanguage = original;
            }
        }
    }
}
