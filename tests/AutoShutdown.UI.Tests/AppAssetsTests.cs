/*
 * Checks that GetTrayIcon returns a 32-wide icon other than SystemIcons.Application when no
 * tray.ico sits in the base directory. It then checks that a tray.ico copied beside the binary
 * takes precedence.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace AutoShutdown.UI.Tests
{
    public class AppAssetsTests
    {
        [Fact]
        public void TrayIconComesFromTheResourceUnlessAFileStandsBesideTheBinary()
        {
            string diskPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tray.ico");
            Icon embedded = AppAssets.GetTrayIcon();
            Assert.NotSame(SystemIcons.Application, embedded);
            Assert.Equal(32, embedded.Width);

            // tray16.ico holds only a 16x16 image, so a 16-wide icon shows the file was read.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tray16.ico"), diskPath);
            try
            {
                Assert.Equal(16, AppAssets.GetTrayIcon().Width);
            }
            finally
            {
                // Deleting in finally keeps the file from affecting later runs even when the
                // assertion fails.
                File.Delete(diskPath);
            }
        }
    }
}
