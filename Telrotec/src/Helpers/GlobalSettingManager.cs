/*
 * Persists a few user preferences in a local settings container and applies the night-mode theme
 * to registered pages. Register gives a page the current theme and tracks it through a weak
 * reference, so the manager does not keep pages alive; Unregister drops a tracked page. Setting
 * IsNightMode saves the flag, then switches every surviving page and the root Frame between Dark
 * and Light. The other two settings are only stored and read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace Telrotec.Helpers
{
    /// <summary>
    /// 全局设置管理
    /// </summary>
    public class GlobalSettingManager
    {
        /// <summary>
        /// Weak references let closed pages be collected. Dead entries are pruned by Cleanup before
        /// each theme change.
        /// </summary>
        private readonly List<WeakReference> pages;

        private ApplicationDataContainer container;

        private ApplicationDataContainer Container
        {
            // Created lazily on first access. CreateContainer with Always opens the existing
            // container when present, so stored values carry over between launches.
            get { return container ?? (container = ApplicationData.Current.LocalSettings.CreateContainer("global_setting", ApplicationDataCreateDisposition.Always)); }
        }

        /// <summary>
        /// 夜间模式
        /// </summary>
        public bool IsNightMode
        {
            get
            {
                // A missing key reads as false. A stored value that is not a bool would throw on
                // the cast.
                return Container.Values.ContainsKey("is_night_mode") && (bool)Container.Values["is_night_mode"];
            }
            set
            {
                Container.Values["is_night_mode"] = value;
                // The value is saved before the theme is applied, so it is already persisted when
                // the pages switch.
                ChangeTheme(value);
            }
        }
        /// <summary>
        /// 退出程序时，是否关闭播放器
        /// </summary>
        public bool IsPlayerCloseOnExist
        {
            get
            {
                return Container.Values.ContainsKey("is_player_close_on_exist") && (bool)Container.Values["is_player_close_on_exist"];
            }
            set
            {
                Container.Values["is_player_close_on_exist"] = value;
            }
        }
        /// <summary>
        /// 阅读正文字体大小
        /// </summary>
        public double ArticleFontSize
        {
            get
            {
                if (!Container.Values.ContainsKey("article_font_size"))
                {
                    // Returns 18 when the key was never set. Nothing is written until the setter
                    // runs.
                    return 18;
                }
                return (double)Container.Values["article_font_size"];
            }
            set
            {
                Container.Values["article_font_size"] = value;
            }
        }

        /// <summary>
        /// 初始化该模块
        /// </summary>
        public GlobalSettingManager()
        {
            pages = new List<WeakReference>();

        }

        /// <summary>
        /// 注册页面
        /// </summary>
        /// <param name="page">要注册的页</param>
        public void Register(Page page)
        {
            // The current theme is applied immediately, so a page registered after a switch starts
            // in the right mode. Registering the same page twice adds two entries, and Unregister
            // removes only the first.
            page.RequestedTheme = IsNightMode ? ElementTheme.Dark : ElementTheme.Light;
            pages.Add(new WeakReference(page));
        }

        /// <summary>
        /// 反注册
        /// </summary>
        /// <param name="page"></param>
        public void Unregister(Page page)
        {
            // Compares by reference to the live target; if the page was never registered, reference
            // is null and Remove does nothing.
            var reference = pages.FirstOrDefault(p => p.Target == page);
            pages.Remove(reference);
        }

        private void Cleanup()
        {
            // ToList snapshots the dead entries first, because removing from pages while the Where
            // query enumerates it would throw.
            foreach (var page in pages.Where(a => !a.IsAlive).ToList())
            {
                pages.Remove(page);
            }
        }

        private void ChangeTheme(bool isNightMode)
        {
            Cleanup();
            foreach (var reference in pages)
            {
                // A target can be collected between Cleanup and this read, so the cast result is
                // checked for null.
                var page = reference.Target as Page;
                if (page != null)
                {
                    page.RequestedTheme = isNightMode ? ElementTheme.Dark : ElementTheme.Light;
                }
            }
            // The root Frame's background is also set, black for night and white otherwise. If the
            // window content is not a Frame, it is left unchanged.
            var frame = Window.Current.Content as Frame;

            if (frame != null)
            {
                frame.Background = isNightMode ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);
            }
        }
    }
}
