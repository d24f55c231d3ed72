/*
 * Describes limits on allocation traffic for a test method as a serializable attribute: an
 * optional total size in bytes, an optional object count, and filters by concrete type, interface
 * and namespace. Setting Types or Interfaces validates each entry and records its full name in
 * TypeNames or InterfaceNames. Those name arrays are the serialized data members, while the Type
 * arrays themselves are not. Valid is the check made before the limits are used, and
 * QueryBuilder.CreateTrafficQuery turns the name filters into traffic query expressions.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace JetBrains.dotMemoryUnit
{
  [DataContract(Name = "AssertTrafficAttribute")]
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public class AssertTrafficAttribute : Attribute
  {
    public AssertTrafficAttribute()
    {
    }

    /// <summary>
    /// Sets every data member at once, including the namespace list, without the checks the public
    /// setters apply.
    /// </summary>
    private AssertTrafficAttribute(long? allocatedSizeInBytes, int? allocatedObjectCount, string[] typeNames,
                                   string[] interfaceNames, string[] namespaces)
    {
      myAllocatedObjectCount = allocatedObjectCount;
      myAllocatedSizeInBytes = allocatedSizeInBytes;
      myTypeNames = typeNames;
      myInterfaceNames = interfaceNames;
      myNamespaces = namespaces;
    }

    /// <summary>
    /// Null means the limit was never set; the public getter turns that into long.MinValue instead
    /// of null.
    /// </summary>
    [DataMember(Name = "AllocatedSizeInBytes")] private long? myAllocatedSizeInBytes;
    [DataMember(Name = "AllocatedObjectCount")] private int? myAllocatedObjectCount;
    [DataMember(Name = "TypeNames")] private string[] myTypeNames;
    [DataMember(Name = "InterfaceNames")] private string[] myInterfaceNames;
    [DataMember(Name = "Namespaces")] private string[] myNamespaces = null;

    private Type[] myTypes;
    private Type[] myInterfaces;

    public bool Valid
    {
      get
      {
        // At least one limit must be given, and any limit that is given must be zero or more; for
        // example a count of 0 alone is valid, while a size of -1 is not.
        if (!myAllocatedObjectCount.HasValue && !myAllocatedSizeInBytes.HasValue)
          return false;
        if (myAllocatedObjectCount.HasValue && myAllocatedObjectCount.Value < 0)
          return false;
        if (myAllocatedSizeInBytes.HasValue && myAllocatedSizeInBytes.Value < 0)
          return false;
        return true;
      }
    }

    public long AllocatedSizeInBytes
    {
      get { return myAllocatedSizeInBytes ?? long.MinValue; }
      set { myAllocatedSizeInBytes = value; }
    }

    public int AllocatedObjectsCount
    {
      get { return myAllocatedObjectCount ?? int.MinValue; }
      set { myAllocatedObjectCount = value; }
    }

    public Type[] Types
    {
      get { return myTypes; }
      set
      {
        if (value == null) throw new ArgumentNullException();

        if (value.Length == 0) throw new ArgumentException();

        myTypes = value;
        myTypeNames = new string[value.Length];
        for (var i = 0; i < value.Length; i++)
        {
          // Abstract classes and interfaces are rejected here; interfaces go through the
          // Interfaces property instead.
          if (value[i].IsInterface || value[i].IsAbstract)
            throw new ArgumentException("Only non abstract types are supported");

          myTypeNames[i] = value[i].FullName;
        }
      }
    }

    public Type[] Interfaces
    {
      get { return myInterfaces; }
      set
      {
        if (value == null) throw new ArgumentNullException();
        if (value.Length == 0) throw new ArgumentException();

        myInterfaces = value;
        myInterfaceNames = new string[value.Length];
        for (var i = 0; i < value.Length; i++)
        {
          if (value[i].IsInterface == false)
            throw new ArgumentException("Only interfaces are supported");

          myInterfaceNames[i] = value[i].FullName;
        }
      }
    }

    public string[] Namespaces
    {
      get { return myNamespaces; }
      set
      {
        if (value.Length == 0) throw new ArgumentException();

        if (value.Any(string.IsNullOrEmpty)) throw new ArgumentException();

        myNamespaces = value;
      }
    }

    public string[] TypeNames
    {
      get { return myTypeNames; }
    }

    public string[] InterfaceNames
    {
      get { return myInterfaceNames; }
    }
  }
}
