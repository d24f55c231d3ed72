/*
 * Keeps one process-wide list of LanguageManager instances, so that a culture switch reaches every
 * registered manager at once. A default en-US manager goes in the list first. Managers made
 * through CreateLanguageManager are added and subscribe to their Remove event, which takes them
 * out again when their control unloads. The ChangeCulture methods push the culture to each
 * manager, then set the calling thread's culture and write its name to the exe configuration.
 * CultureChanged is raised last, after all of that is done.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Data;

namespace Lib.Dictionary
{
    public static class CulturesHelper
    {
        private const string DefaultLanguageName = "en-US";

        /// <summary>
        /// 当前语言改变时发生
        /// </summary>
        public static event EventHandler CultureChanged;

        /// <summary>
        /// Built with no control or provider, so on first use it looks up its XmlDataProvider in
        /// Application.Current resources under the default key. It is never subscribed to Remove.
        /// </summary>
        public static readonly LanguageManager DefaultLanguageManager;

        private static readonly List<LanguageManager> LanguageManagers;

        static CulturesHelper()
        {
            DefaultLanguageManager = new LanguageManager(DefaultLanguageName);
            LanguageManagers = new List<LanguageManager> {DefaultLanguageManager};
        }

        private static void OnCultureChanged()
        {
            // Sender and event args are both null, so handlers get no culture from the event
            // itself.
            CultureChanged?.Invoke(null, null);
        }

        private static void ChangeCurrentThreadCulture(CultureInfo culture)
        {
            // Only the calling thread's CurrentCulture changes; CurrentUICulture and other threads
            // keep theirs.
            Thread.CurrentThread.CurrentCulture = culture;
        }

        private static void SaveConfig(string languageName)
        {
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The DefaultLanguage entry must already exist in appSettings, because the settings
            // indexer yields null for an absent key.
            configuration.AppSettings.Settings["DefaultLanguage"].Value = languageName;
            configuration.Save();
        }

        private static LanguageManager CreateLanguageManager(XmlDataProvider provider, FrameworkElement control = null, string languageProviderKeyName = null)
        {
            // Every manager made here gets en-US as its default language name, which the Load
            // methods use to pick the first document.
            LanguageManager manager = new LanguageManager(provider, control, DefaultLanguageName, languageProviderKeyName);
            // Through this handler, a manager whose control unloads takes itself out of
            // LanguageManagers.
            manager.Remove += LanguageManager_Remove;
            LanguageManagers.Add(manager);
            return manager;
        }

        private static void LanguageManager_Remove(object sender, EventArgs e)
        {
            LanguageManager manager = (LanguageManager)sender;
            manager.Remove -= LanguageManager_Remove;
            RemoveLanguageManager(manager);
        }

        /// <summary>
        /// 创建 <c>LanguageManager</c> 实例
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="languageProviderKeyName"><c>Language.xaml</c> 中 <c>XmlDataProvider</c> 的 <c>x:Key</c></param>
        /// <returns></returns>
        public static LanguageManager CreateLanguageManager(FrameworkElement control, string languageProviderKeyName = null)
        {
            // No provider is given, so the manager resolves it lazily through the control's
            // resources, using the given key or xmlLanguageProvider when the key is null or empty.
            return CreateLanguageManager(default(XmlDataProvider), control, languageProviderKeyName);
        }

        /// <summary>
        /// 创建 <c>LanguageManager</c> 实例
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="provider">
        /// 在 <c>Language.xaml</c> 中添加 <c>XmlDataProvider</c>:
        ///     <code>
        ///     &lt;XmlDataProvider  x:Key="xmlLanguageProvider" Source="Resource/Language/Language.en-US.xml" XPath="/LangSettings" /&gt;
        ///     </code>
        /// </param>
        /// <returns></returns>
        public static LanguageManager CreateLanguageManager(FrameworkElement control, XmlDataProvider provider)
        {
            return CreateLanguageManager(provider, control);
        }

        /// <summary>
        /// 移除 <c>LanguageManager</c> 实例
        /// </summary>
        /// <param name="languageManager"></param>
        public static void RemoveLanguageManager(LanguageManager languageManager)
        {
            // A null manager is ignored, and removing one twice does nothing because List.Remove
            // just returns false.
            if (languageManager == null) return;
            // With Control cleared, a later LanguageProvider lookup with nothing cached goes to
            // Application.Current instead of the control.
            languageManager.Control = null;
            LanguageManagers.Remove(languageManager);
        }

        /// <summary>
        /// 从文件改变语言
        /// </summary>
        /// <param name="culture">语言</param>
        public static void ChangeCultureFromFile(CultureInfo culture)
        {
            // A manager that has not registered this culture skips it and keeps its current
            // document, but the thread culture and config still change.
            LanguageManagers.ForEach(x => x.ChangeCultureFromFile(culture));
            ChangeCurrentThreadCulture(culture);
            SaveConfig(culture.Name);
            OnCultureChanged();
        }

        /// <summary>
        /// 从资源改变语言
        /// </summary>
        /// <param name="culture">语言</param>
        public static void ChangeCultureFromResource(CultureInfo culture)
        {
            // Follows the same steps as ChangeCultureFromFile, but each manager treats its
            // registered string as a pack resource URI instead of a file path.
            LanguageManagers.ForEach(x => x.ChangeCultureFromResource(culture));
            ChangeCurrentThreadCulture(culture);
            SaveConfig(culture.Name);
            OnCultureChanged();
        }

        /// <summary>
        /// 使用 <c>DefaultLanguageManger</c> 获取 <c>Language.xaml</c> 中特定字段
        /// </summary>
        /// <param name="moduleName"><c>Language.xaml</c> 模块节点的 <c>Name</c> 属性值</param>
        /// <param name="key">键</param>
        /// <returns></returns>
        public static string GetLanguageValue(this string moduleName, string key)
        {
            // Lets callers write "Main".GetLanguageValue("Title") to read from the default
            // manager's current document.
            return DefaultLanguageManager.GetLanguageValue(moduleName, key);
        }

        /// <summary>
        /// 使用 <c>LanguageManger</c> 实例获取 <c>Language.xaml</c> 中特定字段
        /// </summary>
        /// <param name="languageManager">语言管理实例</param>
        /// <param name="moduleName"><c>Language.xaml</c> 模块节点的 <c>Name</c> 属性值</param>
        /// <param name="key">键</param>
        /// <returns></returns>
        public static string GetLanguageValue(this LanguageManager languageManager, string moduleName, string key)
        {
            return languageManager.GetLanguageValue(moduleName, key);
        }
    }
}
