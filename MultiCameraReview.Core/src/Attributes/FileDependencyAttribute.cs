/*
 * Class-level attribute that keeps any number of file names as a list; a class can carry it only
 * once.
 */
using System;
using System.Collections.Generic;

namespace MultiCameraReview.Core.Attributes
{
    /// <summary>
    /// 代表一个文件依赖需要读取的 配置文件或文件 这些文件的存在是当前文件被出初始化之中
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class FileDependencyAttribute:Attribute
    {
        public FileDependencyAttribute(params string[] dependencyFiles)
        {
            // The params array is copied into a new list, so later changes to the array do not
            // reach it; no arguments give an empty list.
            DependencyFiles = new List<string>(dependencyFiles);
        }

        public List<string> DependencyFiles { get; private set; }
    }

}
