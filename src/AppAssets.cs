/*
 * Loads the application's image assets for the UI. Each method first looks for a named file beside
 * the executable and otherwise falls back to a manifest resource embedded in the executing
 * assembly. The two logo methods return a fully loaded BitmapSource, or null when neither source
 * works. The tray icon method never returns null and falls back to the system's generic
 * application icon. The methods keep no state, so they can be called in any order, and each call
 * loads its asset again.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AutoShutdown.UI
{
    /// <summary>
    /// Uygulama logolarını ve tepsi simgesini önce uygulama klasöründen, 
    /// bulunamazsa gömülü kaynaklardan yükleyen yardımcı sınıf.
    /// </summary>
    public static class AppAssets
    {
        /// <summary>
        /// Returns null when neither the logo_norm.png file nor the AppLogo resource exists, or
        /// when loading throws, so callers must handle a missing logo.
        /// </summary>
        public static BitmapSource GetAppLogo()
        {
            try
            {
                string diskPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logo_norm.png");
                if (File.Exists(diskPath))
                {
                    BitmapImage img = new BitmapImage();
                    img.BeginInit();
                    img.UriSource = new Uri(diskPath, UriKind.Absolute);
                    // OnLoad decodes the whole image during EndInit, so the file on disk is not
                    // kept open or locked after this method returns.
                    img.CacheOption = BitmapCacheOption.OnLoad;
                    img.EndInit();
                    return img;
                }

                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                using (Stream stream = assembly.GetManifestResourceStream("AppLogo"))
                {
                    if (stream != null)
                    {
                        BitmapImage img = new BitmapImage();
                        img.BeginInit();
                        img.StreamSource = stream;
                        // OnLoad matters here too: the image is fully read inside EndInit, before
                        // the using block disposes the resource stream.
                        img.CacheOption = BitmapCacheOption.OnLoad;
                        img.EndInit();
                        return img;
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Same lookup order as GetAppLogo, using renvatec.png and the "RenvaTec" resource, and
        /// also null on failure.
        /// </summary>
        public static BitmapSource GetBrinoRoLogo()
        {
            try
            {
                string diskPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "renvatec.png");
                if (File.Exists(diskPath))
                {
                    BitmapImage img = new BitmapImage();
                    img.BeginInit();
                    img.UriSource = new Uri(diskPath, UriKind.Absolute);
                    img.CacheOption = BitmapCacheOption.OnLoad;
                    img.EndInit();
                    return img;
                }

                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                using (Stream stream = assembly.GetManifestResourceStream("RenvaTec"))
                {
                    if (stream != null)
                    {
                        BitmapImage img = new BitmapImage();
                        img.BeginInit();
                        img.StreamSource = stream;
                        img.CacheOption = BitmapCacheOption.OnLoad;
                        img.EndInit();
                        return img;
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Requests the 32×32 image from tray.ico or from the TrayIcon resource. If both are absent
        /// or loading throws, it returns SystemIcons.Application instead of null.
        /// </summary>
        public static System.Drawing.Icon GetTrayIcon()
        {
            try
            {
                string diskPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tray.ico");
                if (File.Exists(diskPath))
                {
                    return new System.Drawing.Icon(diskPath, 32, 32);
                }

                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                using (Stream stream = assembly.GetManifestResourceStream("TrayIcon"))
                {
                    if (stream != null)
                    {
                        return new System.Drawing.Icon(stream, 32, 32);
                    }
                }
            }
            catch { }
            return System.Drawing.SystemIcons.Application;
        }
    }
}
