/*
 * Class-level attribute holding one file name as given; AllowMultiple defaults to false, so a
 * class takes only one.
 */
using System;

namespace MultiCameraReview.Core.Attributes
{
    /// <summary>
    /// 该含有主配置文件的关联外部文件 主要用于配置序列化 当主配置文件被改变后
    /// 这些文件 也必须更新
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FileRefrenceAttribute:Attribute
    {
        public FileRefrenceAttribute(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
