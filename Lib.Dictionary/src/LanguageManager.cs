/*
 * Loads per-culture XML string tables into a WPF XmlDataProvider and answers key lookups from the
 * loaded document. A Load method runs first: it fills _supportedCultures, which maps each culture
 * to a file path or pack resource URI, and loads the default language. ChangeCultureFromFile or
 * ChangeCultureFromResource later swaps in the document of another registered culture and calls
 * Refresh so bindings update. GetLanguageValue walks _currentXmlDocument. When the control
 * unloads, the manager drops its provider and control and raises Remove.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Resources;
using System.Xml;

namespace Lib.Dictionary
{
    public class LanguageManager
    {
        /// <summary>
        /// Default folder for LoadLanguageFromFile, taken relative to the application base
        /// directory.
        /// </summary>
        private const string CulturesFolder = "Resource\\Language";
        /// <summary>
        /// A file name must contain this text for LoadLanguageFromFile to pick it up, and the
        /// culture name follows it after the first dot.
        /// </summary>
        private const string ResourcePrefix = "Language";
        private const string LanguageProviderDefaultKeyName = "xmlLanguageProvider";
        /// <summary>
        /// Values are file paths from LoadLanguageFromFile or pack URI strings from the resource
        /// loaders. Entries go in through Dictionary.Add, so registering a culture twice throws
        /// ArgumentException, as when LoadLanguageFromResource is called twice.
        /// </summary>
        private readonly Dictionary<CultureInfo, string> _supportedCultures = new Dictionary<CultureInfo, string>();
        private readonly string _defaultLanguageName;
        private XmlDataProvider _xmlDataProvider;
        /// <summary>
        /// Starts empty, so GetLanguageValue returns null until a Load or ChangeCulture method
        /// fills it.
        /// </summary>
        private XmlDocument _currentXmlDocument = new XmlDocument();
        internal FrameworkElement Control;

        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="frameworkElement">FrameworkElement</param>
        /// <param name="languageProviderKeyName"><c>Language.xaml</c> 中 <c>XmlDataProvider</c> 的 <c>x:Key</c></param>
        public LanguageManager(FrameworkElement frameworkElement, string languageProviderKeyName = default(string))
            : this(default(XmlDataProvider), frameworkElement, default(string), languageProviderKeyName)
        {
        }

        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="defaultLanguageName">语言名称，如：<c>en-US</c> 或 <c>zh-CN</c></param>
        /// <param name="languageProviderKeyName"><c>Language.xaml</c> 中 <c>XmlDataProvider</c> 的 <c>x:Key</c></param>
        public LanguageManager(string defaultLanguageName = default(string), string languageProviderKeyName = default(string))
            : this(default(XmlDataProvider), default(FrameworkElement), defaultLanguageName, languageProviderKeyName)
        {
        }

        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="provider">
        /// 在 <c>Language.xaml</c> 中添加 <c>XmlDataProvider</c>:
        ///     <code>
        ///     &lt;XmlDataProvider  x:Key="xmlLanguageProvider" Source="Resource/Language/Language.en-US.xml" XPath="/LangSettings" /&gt;
        ///     </code>
        /// </param>
        /// <param name="defaultLanguageName">语言名称，如：<c>en-US</c> 或 <c>zh-CN</c></param>
        /// <param name="languageProviderKeyName"><c>Language.xaml</c> 中 <c>XmlDataProvider</c> 的 <c>x:Key</c></param>
        public LanguageManager(XmlDataProvider provider, string defaultLanguageName = default(string),
            string languageProviderKeyName = default(string))
            : this(provider, default(FrameworkElement), defaultLanguageName, languageProviderKeyName)
        {
        }

        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="provider">
        /// 在 <c>Language.xaml</c> 中添加 <c>XmlDataProvider</c>:
        ///     <code>
        ///     &lt;XmlDataProvider  x:Key="xmlLanguageProvider" Source="Resource/Language/Language.en-US.xml" XPath="/LangSettings" /&gt;
        ///     </code>
        /// </param>
        /// <param name="frameworkElement">FrameworkElement</param>
        /// <param name="defaultLanguageName">语言名称，如：<c>en-US</c> 或 <c>zh-CN</c></param>
        /// <param name="languageProviderKeyName"><c>Language.xaml</c> 中 <c>XmlDataProvider</c> 的 <c>x:Key</c></param>
        public LanguageManager(XmlDataProvider provider, FrameworkElement frameworkElement, string defaultLanguageName,
            string languageProviderKeyName)
        {
            // A null provider stays unset. LanguageProvider then resolves it once by key, through
            // Control.FindResource or Application.Current.FindResource when there is no control,
            // and caches it.
            if (provider != null)
            {
                _xmlDataProvider = provider;
            }

            Control = frameworkElement;
            // Only a manager bound to a control can raise Remove, because OnRemove is called only
            // from Control_Unloaded.
            if (Control != null)
                Control.Unloaded += Control_Unloaded;
            _defaultLanguageName = defaultLanguageName;
            LanguageProviderKeyName = !string.IsNullOrEmpty(languageProviderKeyName)
                ? languageProviderKeyName
                : LanguageProviderDefaultKeyName;
        }

        private void Control_Unloaded(object sender, RoutedEventArgs e)
        {
            ((FrameworkElement)sender).Unloaded -= Control_Unloaded;
            // With both cleared, any later LanguageProvider access resolves from
            // Application.Current resources.
            _xmlDataProvider = null;
            Control = null;
            OnRemove(EventArgs.Empty);
        }

        internal void ChangeCultureFromFile(CultureInfo culture)
        {
            // An unregistered culture is ignored and the current document stays in place.
            if (_supportedCultures.ContainsKey(culture))
            {
                // The file is read from the path stored in _supportedCultures for this culture.
                using (var uriSource = new FileStream(_supportedCultures[culture], FileMode.Open, FileAccess.Read))
                {
                    // A fresh XmlDocument is assigned before loading, so the provider and
                    // _currentXmlDocument end up holding the same instance. Refresh then makes
                    // bindings re-query it.
                    LanguageProvider.Document = new XmlDocument();

                    LanguageProvider.Document.Load(uriSource);
                }
                _currentXmlDocument = LanguageProvider.Document;
                LanguageProvider.Refresh();
            }
        }

        internal void ChangeCultureFromResource(CultureInfo culture)
        {
            if (_supportedCultures.ContainsKey(culture))
            {
                var uriString = _supportedCultures[culture];
                var uriSource = Application.GetResourceStream(new Uri(uriString, UriKind.RelativeOrAbsolute));
                LanguageProvider.Source = new Uri(uriString, UriKind.RelativeOrAbsolute);
                LanguageProvider.Document = new XmlDocument();
                // When no stream is returned, the provider keeps an empty document and lookups
                // return null.
                if (uriSource != null) LanguageProvider.Document.Load(uriSource.Stream);
                _currentXmlDocument = LanguageProvider.Document;
                LanguageProvider.Refresh();
            }
        }

        /// <summary>
        /// 从资源中加载语言
        /// </summary>
        /// <param name="relativePath">自定义路径，如：Module/MyModule</param>
        public void LoadLanguageFromResource(string relativePath = default(string))
        {
            if (!string.IsNullOrEmpty(relativePath))
            {
                // Example: Module/MyModule becomes /Module/MyModule, giving
                // /App;component/Module/MyModule/Resource/Language/Language.zh-CN.xml for a
                // calling assembly named App. With no path, that segment is empty.
                relativePath = "/" + relativePath;
            }

            // The assembly that calls this method, not this library, must hold the language
            // resources.
            var applicationName = Assembly.GetCallingAssembly().GetName().Name;
            var defaultUriStringCn = string.Format(@"/" + applicationName + ";component{0}/Resource/Language/Language.zh-CN.xml", relativePath);
            var uriSourceCn = Application.GetResourceStream(new Uri(defaultUriStringCn, UriKind.Relative));
            var defaultUriStringEn = string.Format(@"/" + applicationName + ";component{0}/Resource/Language/Language.en-US.xml", relativePath);
            var uriSourceEn = Application.GetResourceStream(new Uri(defaultUriStringEn, UriKind.Relative));
            // Both cultures are registered before the default check, so ChangeCultureFromResource
            // can later switch to either one.
            _supportedCultures.Add(CultureInfo.GetCultureInfo("zh-CN"), defaultUriStringCn);
            _supportedCultures.Add(CultureInfo.GetCultureInfo("en-US"), defaultUriStringEn);
            if (!string.IsNullOrEmpty(_defaultLanguageName))
            {
                // Only en-US and zh-CN load a document. Any other default name registers the
                // cultures but leaves the provider and _currentXmlDocument as they were.
                switch (_defaultLanguageName)
                {
                    case "en-US":
                        LanguageProvider.Source =
                            new Uri(
                                string.Format(@"/" + applicationName + ";component{0}/Resource/Language/Language.en-US.xml",
                                    relativePath), UriKind.Relative);
                        LanguageProvider.Document = new XmlDocument();
                        if (uriSourceEn != null) LanguageProvider.Document.Load(uriSourceEn.Stream);
                        LanguageProvider.Refresh();
                        _currentXmlDocument = LanguageProvider.Document;
                        break;
                    case "zh-CN":
                        LanguageProvider.Source =
                            new Uri(
                                string.Format(@"/" + applicationName + ";component{0}/Resource/Language/Language.zh-CN.xml",
                                    relativePath), UriKind.Relative);
                        LanguageProvider.Document = new XmlDocument();
                        if (uriSourceCn != null) LanguageProvider.Document.Load(uriSourceCn.Stream);
                        LanguageProvider.Refresh();
                        _currentXmlDocument = LanguageProvider.Document;
                        break;
                }
            }
        }

        /// <summary>
        /// 默认从程序集资源中加载语言
        /// </summary>
        /// <param name="languageNames">语言名称</param>
        public void LoadLanguageFromResourceForNew(IEnumerable<string> languageNames = default(IEnumerable<string>))
        {
            // A null list means en-US only. Any other name is skipped, and a second en-US entry
            // throws from Dictionary.Add.
            languageNames = languageNames ?? new List<string>() {"en-US"};
            var applicationName = Assembly.GetCallingAssembly().GetName().Name;
            foreach (string languageName in languageNames)
            {
                if (languageName == "en-US")
                {
                    var defaultUriStringEn = @"/" + applicationName + ";component/Resource/Language/Language.en-US.xml";
                    var uriSourceEn = Application.GetResourceStream(new Uri(defaultUriStringEn, UriKind.Relative));
                    _supportedCultures.Add(CultureInfo.GetCultureInfo("en-US"), defaultUriStringEn);
                    // The en-US document loads whatever _defaultLanguageName says, and the URI has
                    // no module segment.
                    LanguageProvider.Source =
                        new Uri(@"/" + applicationName + ";component/Resource/Language/Language.en-US.xml",
                            UriKind.Relative);
                    LanguageProvider.Document = new XmlDocument();
                    if (uriSourceEn != null) LanguageProvider.Document.Load(uriSourceEn.Stream);
                    LanguageProvider.Refresh();
                    _currentXmlDocument = LanguageProvider.Document;
                }
            }
        }

        /// <summary>
        /// 从文件中加载
        /// </summary>
        /// <param name="languagePath">语言文件路径</param>
        public void LoadLanguageFromFile(string languagePath = CulturesFolder)
        {
            foreach (
                string filePath in
                    Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, languagePath))
                        .Where(s =>
                        {
                            var fileName = Path.GetFileName(s);
                            // The Language test is case-sensitive but the extension test is not,
                            // so Language.zh-CN.XML also matches.
                            return fileName != null && fileName.Contains(ResourcePrefix) && s.ToLower().EndsWith("xml");
                        }).ToList())
            {
                var cultureName = Path.GetFileNameWithoutExtension(filePath);
                // Example: Language.zh-CN.xml gives Language.zh-CN and then culture zh-CN.
                // Language.xml has no dot and is skipped.
                if (cultureName != null && cultureName.IndexOf(".", StringComparison.Ordinal) != -1)
                {
                    try
                    {
                        var culture = CultureInfo.GetCultureInfo(cultureName.Substring(cultureName.IndexOf(".", StringComparison.Ordinal) + 1));
                        _supportedCultures.Add(culture, filePath);
                    }
                    catch (Exception ex)
                    {
                        // An unknown culture name and an already registered culture both end up
                        // here, and cultures added before the failure stay registered.
                        throw new LanguageException(ex.Message, ex);
                    }
                }
            }

            // Count also includes cultures registered by earlier Load calls, not only the files
            // matched here.
            if (_supportedCultures.Count > 0 && !string.IsNullOrEmpty(_defaultLanguageName))
            {
                // Example: with default en-US and the default folder, this is the base directory
                // plus Resource\Language\Language.en-US.xml. The file is loaded directly, so it
                // must exist even if it was not among the matched files.
                var defaultFileName = string.Format("{0}\\{1}\\{2}.{3}.xml", AppDomain.CurrentDomain.BaseDirectory, languagePath, ResourcePrefix, _defaultLanguageName);
                LanguageProvider.Source = new Uri(defaultFileName, UriKind.Absolute);
                LanguageProvider.Refresh();
                // Lookups read this document loaded straight from the file, while the provider
                // reads the same file through its Source.
                _currentXmlDocument.Load(defaultFileName);
            }
            else
            {
                // With no files found or no default name, lookups use whatever document the
                // provider already holds, keeping the current one while the provider has none.
                _currentXmlDocument = LanguageProvider.Document ?? _currentXmlDocument;
            }
        }

        /// <summary>
        /// 刷新语言
        /// </summary>
        public void Refresh()
        {
            if (LanguageProvider != null)
                LanguageProvider.Refresh();
        }

        /// <summary>
        /// 获取语言配置值
        /// </summary>
        /// <param name="moduleName"><c>Module</c> 节点下 <c>Name</c> 属性值</param>
        /// <param name="languageKey"><c>Module</c> 节点下特定键</param>
        /// <returns></returns>
        public string GetLanguageValue(string moduleName, string languageKey)
        {
            // Example: if the LangSettings root holds a Module element named Main whose Title
            // child reads Hello, then ("Main", "Title") returns Hello. A missing root, module or
            // key leaves the result null.
            string getValue = null;
            foreach (XmlNode layerNode in _currentXmlDocument.ChildNodes)
            {
                if (layerNode.Name == "LangSettings")
                {
                    foreach (XmlNode moduleNode in layerNode.ChildNodes)
                    {
                        // Element names and the Name attribute are compared ordinally and with
                        // case sensitivity. A node that is not named Module is skipped before its
                        // attributes are read.
                        if (moduleNode.Attributes != null && (moduleNode.Name == "Module" &&
                                                              moduleNode.Attributes["Name"].Value == moduleName))
                        {
                            foreach (XmlNode keyNode in moduleNode.ChildNodes)
                            {
                                if (keyNode.Name == languageKey)
                                {
                                    getValue = keyNode.InnerText;
                                    break;
                                }
                            }

                            // Only the first Module with a matching Name is searched; if the key
                            // is absent there, later modules with the same Name are not tried.
                            break;
                        }
                    }

                    break;
                }
            }
            return getValue;
        }

        /// <summary>
        /// 当语言管理实例从特定区域移除时发生
        /// <para>是把控件自己从语言管理实例中释放</para>
        /// </summary>
        public event EventHandler Remove;

        private void OnRemove(EventArgs e)
        {
            // Sender is this manager, which CulturesHelper casts back in order to unsubscribe and
            // remove it.
            Remove?.Invoke(this, e);
        }

        /// <summary>
        /// <c>Language.xaml</c> 中 <c>XmlDataProvider</c>
        /// </summary>
        public XmlDataProvider LanguageProvider =>
            _xmlDataProvider ?? (_xmlDataProvider = Control == null
                ? (XmlDataProvider)Application.Current.FindResource(LanguageProviderKeyName)
                : (XmlDataProvider)Control.FindResource(LanguageProviderKeyName));

        /// <summary>
        /// <c>XmlDataProvider</c> 的 <c>x:Key</c>
        /// </summary>
        public string LanguageProviderKeyName { get; private set; }
    }
}
