/*
 * Shared extension helpers for byte decoding, view-model creation and binding for WPF elements,
 * version packing to and from a 32-bit hex form, zero-means-success checks and type tests.
 * BindingViewModel creates the view model named by the element's BindingContextAttribute, wires it
 * up and hooks Loaded and Initialized. Those hooks later call AfterViewLoad or
 * AfterSourceInitialized through InvokeDataContextMethod. ToInt and ToVersion undo each other for
 * versions whose four parts each fit in a byte.
 */
using System;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;
using GalaSoft.MvvmLight;
using Lib.Base;
using Lib.Base.Extensions;
using Microsoft.Win32;
using MultiCameraReview.Common.Message;
using MultiCameraReview.Core.Core;
using MultiCameraReview.Core.Extentions;
using MultiCameraReview.Core.Helper;
using MultiCameraReview.Core.MediaToolKit;

namespace MultiCameraReview.Common.Extensions
{
    public static class TypeExtensions
    {
        #region [GetString]
        public static string GetString(this byte[] strBytes)
        {
            return GetString(strBytes, EncodingHelper.DefaultEncoding);
        }

        public static string GetString(this byte[] strBytes, Encoding defaultEncoding)
        {
            return defaultEncoding.GetString(strBytes);
        }
        #endregion

        #region [ViewModel]
        /// <summary>
        /// 创建对象，是否是单态类，构造实例参数
        /// </summary>
        /// <param name="type">创建的对象类型</param>
        /// <param name="isSingleTone">是否是单态类</param>
        /// <param name="param">构造参数</param>
        /// <returns></returns>
        public static ObservableObject CreateInstance(this Type type, bool isSingleTone, params object[] param)
        {
            ObservableObject obj;
            // A non-singleton type needs a public parameterless constructor for Activator. A
            // singleton type must expose a public static Instance property; otherwise GetProperty
            // returns null and the call throws.
            if (!isSingleTone)
                obj = Activator.CreateInstance(type) as ObservableObject;
            else
                obj = type.GetProperty("Instance").GetValue(null, null) as ObservableObject;
            // Also reached when the created object or the Instance value is not an
            // ObservableObject, because the as casts then give null.
            if (obj == null) throw new ArgumentException("type is not viewmodelbase");
            return obj;
        }
        /// <summary>
        /// 绑定元素和viewmodel
        /// </summary>
        /// <param name="element"></param>
        /// <param name="params"></param>
        public static void BindingViewModel(this FrameworkElement element, object @params)
        {
            // The body runs through DispatcherHelper. Any exception inside it goes to
            // ExceptionHandler rather than to this method's caller.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                try
                {
                    var attribute = element.GetCustermAttribute<BindingContextAttribute>();
                    if (attribute != null)
                    {
                        // The view model must also implement IViewModel and IParam. Otherwise a
                        // cast throws, and the catch passes the exception to ExceptionHandler.
                        ObservableObject viewModel = attribute.ViewModel.CreateInstance(attribute.IsSingleTone);
                        ((IViewModel) viewModel).InitializeResources();
                        ((IParam) viewModel).SetParams(@params);
                        // Removing each handler before adding it keeps a single subscription per
                        // event when the same element is bound again.
                        element.Loaded -= ElementLoaded;
                        element.Loaded += ElementLoaded;
                        element.Initialized -= ElementInitialized;
                        element.Initialized += ElementInitialized;
                        ((IViewModel)viewModel).RegistorMessage();
                        // The handlers read DataContext only when they run, so they act on
                        // whichever view model is assigned at that time.
                        element.DataContext = viewModel;
                    }
                }
                catch (Exception re)
                {
                    ExceptionHandler.ThrowException(re);
                }
            });
        }

        /// <summary>
        /// Event handlers attached by BindingViewModel. Each passes the sender to
        /// InvokeDataContextMethod with the matching MethodTypes value.
        /// </summary>
        private static void ElementInitialized(object sender, EventArgs e)
        {
            InvokeDataContextMethod(sender,MethodTypes.Initialized);
        }

        private static void ElementLoaded(object sender, RoutedEventArgs e)
        {
            InvokeDataContextMethod(sender, MethodTypes.Load);
        }

        /// <summary>
        /// 调用DataContext的方法
        /// </summary>
        /// <param name="sender"></param>
        private static void InvokeDataContextMethod(object sender,MethodTypes methodType)
        {
            // The call is started on a thread-pool task and then sent through DispatcherHelper, so
            // the view-model method does not run inside the event handler itself. Elements whose
            // DataContext is null or not a ModelBase are skipped.
            Task.Factory.StartNew(() =>
            { 
                DispatcherHelper.InvokeAsync(() =>
                {
                    FrameworkElement frameworkElement = sender as FrameworkElement;
                    if (frameworkElement == null) return;
                    ModelBase viewModel = frameworkElement.DataContext as ModelBase;
                    if (viewModel == null) return;

                    DispatcherHelper.BeginInvoke(() =>
                    {
                        InvokeViewModelMethod(methodType, viewModel);
                    });
                });
            });
        }

        private static void InvokeViewModelMethod(MethodTypes methodType, ModelBase viewModel)
        {
            // MethodTypes values other than Load and Initialized do nothing.
            switch (methodType)
            {
                case MethodTypes.Load:
                    viewModel.AfterViewLoad();
                    break;
                case MethodTypes.Initialized:
                    viewModel.AfterSourceInitialized();
                    break;
            }
        }
        #endregion


        #region [Version & Int]
        /// <summary>
        /// 格式化界面显示版本信息
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string ToMcrVersionInfo(this Version version)
        {
            return string.Format(" v{0}.{1}.{2}", version.Major, version.Minor, version.Build);
        }

        /// <summary>
        /// 格式化界面显示版本信息
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string ToMcrLongVersionInfo(this Version version)
        {
            return string.Format(" v{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
        }

        /// <summary>
        /// 转化为十六进制int
        /// </summary> 
        public static String ToIntString(this Version version)
        {
            return ToInt(version).ToString("x8");
        }

        /// <summary>
        /// Version converto Int
        /// </summary>
        /// <param name="version"></param> 
        public static int ToInt(this Version version)
        {
            return (0 | version.Major) << 24
                   | (0 | version.Minor) << 16
                   | (0 | version.Build) << 8
                   | version.Revision;
        }

        /// <summary>
        /// 判断命令是否执行成功
        /// </summary>
        public static bool IsSuccessed(this UInt32 param)
        {
            // Command results use zero for success, and any other value counts as failure.
            return param == 0;
        }

        /// <summary>
        /// 判断命令是否执行成功
        /// </summary>
        public static bool IsSuccessed(this Int32 param)
        {
            return param == 0;
        }
        #endregion

        /// <summary>
        /// 分析Parameters
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool AnsysParams<T>(this Object obj,out  T t)
        {
            t = default(T);
            // A null obj fails the is test, so the method returns false and t stays at default(T).
            if (obj is T)
            {
                t = (T)obj;
                return true;
            }
            return false;
        }

        /// <summary>
        /// string to version
        /// </summary> 
        public static Version ToVersion(this string version)
        {
            // A null or empty string is read as zero, which gives version 0.0.0.0.
            if (version.IsNullOrEmpty())
                version = "00000000";//0版本规定为无版本

            // The text is parsed as hex digits without a 0x prefix, and non-hex text throws
            // FormatException.
            int temp = Int32.Parse(version, System.Globalization.NumberStyles.AllowHexSpecifier);

            // Each part is isolated by XOR-ing away the higher bits. For 0x01020304, minor is
            // 0x0102 ^ 0x0100 = 2 and revision is 0x01020304 ^ 0x01020300 = 4.
            return new Version(
                temp >> 24,
                (temp >> 16) ^ ((temp >> 24) << 8),
                (temp >> 8) ^ ((temp >> 16) << 8),
                temp ^ ((temp >> 8) << 8));

        }

        /// <summary>
        /// Convert to pageTypes
        /// </summary>
        /// <param name="l"></param>
        public static PageType ToPageType(this Int32 l)
        {
            // A plain cast, so any integer is accepted, including one with no named PageType
            // member.
            return (PageType)l;
        }
    }
}
