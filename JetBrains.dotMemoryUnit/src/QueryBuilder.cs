/*
 * Holds the settings attribute, which can be placed on an assembly, class or method, and the
 * static helpers that build query objects. Settings use sentinels for unset values (LimitNotSet,
 * NotSet, null) so Valid can tell whether anything was specified, and the nullable flags fall back
 * to Default. QueryBuilder passes the singleton property objects to user lambdas and creates
 * snapshot, comparison and traffic expressions. The traffic overload that takes an
 * AssertTrafficAttribute adds one filter for each non-empty name list.
 */
using System;
using System.Runtime.Serialization;
using JetBrains.dotMemoryUnit.Client.Interface;
using JetBrains.dotMemoryUnit.Properties;
using JetBrains.dotMemoryUnit.Util;

namespace JetBrains.dotMemoryUnit
{
  [DataContract(Name = "DotMemoryUnitAttribute")]
  [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
  public class DotMemoryUnitAttribute : Attribute
  {
    /// <summary>
    /// Sentinel for both limit fields; the setters reject negatives, so this value cannot be
    /// assigned through them.
    /// </summary>
    internal const int LimitNotSet = -1;

    [DataMember(Name = "SavingStrategy")] private SavingStrategy mySavingStrategy;
    [DataMember(Name = "Directory")] private string myDirectory;
    [DataMember(Name = "CollectAllocations")] private bool? myCollectAllocations;
    [DataMember(Name = "WorkspaceNumberLimit")] private int myWorkspaceNumberLimit = LimitNotSet;
    [DataMember(Name = "DiskSpaceLimit")] private long myDiskSpaceLimit = LimitNotSet;
    [DataMember(Name = "FailIfRunWithoutSupport")] private bool? myFailIfRunWithoutSupport;

    /// <summary>
    /// The fallback settings: 200*1024*1024 is 209,715,200 bytes of disk space. Every flag is set
    /// explicitly, so the Default getters read their own fields instead of falling back again.
    /// </summary>
    internal static readonly DotMemoryUnitAttribute Default = new DotMemoryUnitAttribute
                                                                 {
                                                                   SavingStrategy = SavingStrategy.OnCheckFail,
                                                                   WorkspaceNumberLimit = 5,
                                                                   DiskSpaceLimit = 200*1024*1024,
                                                                   CollectAllocations = false,
                                                                   FailIfRunWithoutSupport = true
                                                                 };

    internal bool Valid
    {
      get
      {
        // True once any single setting differs from its unset sentinel, for example when only
        // WorkspaceNumberLimit = 0 was set.
        return mySavingStrategy != SavingStrategy.NotSet ||
               myWorkspaceNumberLimit != LimitNotSet ||
               myDiskSpaceLimit != LimitNotSet ||
               myDirectory != null ||
               myCollectAllocations.HasValue ||
               myFailIfRunWithoutSupport.HasValue;
      }
    }

    /// <summary>
    /// Returns the raw nullable value so callers can tell an unset flag from an explicit false,
    /// which the public getter hides.
    /// </summary>
    internal bool? GetCollectAllocations()
    {
      return myCollectAllocations;
    }

    internal bool? GetFailIfRunWithoutSupport()
    {
      return myFailIfRunWithoutSupport;
    }

    public SavingStrategy SavingStrategy
    {
      get { return mySavingStrategy; }
      set
      {
        // NotSet marks absence for Valid, so it can appear only as the field's default and is
        // never assigned here.
        if (value == SavingStrategy.NotSet)
          throw new ArgumentOutOfRangeException("value", Resources.DotMemoryUnitAttribute_SavingStrategy_NotSet);

        mySavingStrategy = value;
      }
    }

    public int WorkspaceNumberLimit
    {
      get { return myWorkspaceNumberLimit; }
      set
      {
        // Zero is accepted; only negative limits are refused.
        if (value < 0)
          throw new ArgumentOutOfRangeException("value", "Should not be less than zero");

        myWorkspaceNumberLimit = value;
      }
    }

    public long DiskSpaceLimit
    {
      get { return myDiskSpaceLimit; }
      set
      {
        if (value < 0)
          throw new ArgumentOutOfRangeException("value", "Should not be less than zero");

        myDiskSpaceLimit = value;
      }
    }

    public string Directory
    {
      get { return myDirectory; }
      set { myDirectory = value; }
    }

    public bool CollectAllocations
    {
      get { return myCollectAllocations ?? Default.CollectAllocations; }
      set { myCollectAllocations = value; }
    }

    public bool FailIfRunWithoutSupport
    {
      get { return myFailIfRunWithoutSupport ?? Default.FailIfRunWithoutSupport; }
      set { myFailIfRunWithoutSupport = value; }
    }

    /// <summary>
    /// Flags print their effective values, so an unset CollectAllocations shows the Default's
    /// False.
    /// </summary>
    public override string ToString()
    {
      var builder = new System.Text.StringBuilder();
      builder.AppendLine("Directory: " + Directory);
      builder.AppendLine("Save on: " + SavingStrategy);
      builder.AppendLine("Workspace number limit: " + WorkspaceNumberLimit);
      builder.AppendLine("Disk space limit: " + DiskSpaceLimit);
      builder.AppendLine("Collect allocations: " + CollectAllocations);
      builder.AppendLine("FailIfRunWithoutSupport: " + FailIfRunWithoutSupport);
      return builder.ToString();
    }
  }

  public static class QueryBuilder
  {
    /// <summary>
    /// Passes the shared ObjectProperty into the caller's lambda and wraps the resulting query in
    /// an object-set query.
    /// </summary>
    public static ObjectSetQuery GetObjects(Func<ObjectProperty, Query> query)
    {
      return new ObjectSetQuery(query(ObjectProperty.Instance));
    }

    public static TrafficQuery TrafficQuery(Func<TrafficProperty, Query> query)
    {
      return new TrafficQuery(query(TrafficProperty.Instance));
    }

    internal static Query CreateSnapshotQuery(int id)
    {
      return new QueryExpression(argument: id, operation: Operation.None, expressionType: ExpressionType.Snapshot);
    }

    internal static Query CreateComparisonQuery(SnapshotPair snapshotPair)
    {
      return new QueryExpression(argument: snapshotPair, operation: Operation.None,
                                 expressionType: ExpressionType.Comparison);
    }

    internal static Traffic CreateTrafficQuery(int @from, int to)
    {
      var trafficExpression = new QueryExpression(new SnapshotPair(@from, to), Operation.None,
                                                  ExpressionType.Traffic);
      return new Traffic(trafficExpression);
    }

    internal static Traffic CreateTrafficQuery(int @from, int to, AssertTrafficAttribute attribute)
    {
      var traffic = CreateTrafficQuery(from, to);

      // Namespaces become a pattern (Like) filter applied through Where, while the type and
      // interface names below are appended as exact Equal expressions.
      if (attribute.Namespaces != null && attribute.Namespaces.Length > 0)
        traffic = traffic.Where(ae => ae.Namespace.Like(attribute.Namespaces));

      // Each append copies the expression array with one more slot; with both name lists set, the
      // Type expression and then the Interface expression end up last.
      if (attribute.TypeNames != null && attribute.TypeNames.Length > 0)
        traffic =
          new Traffic(Util.Array.Concat<Query>(traffic.Expressions, new QueryExpression(attribute.TypeNames, Operation.Equal,
                                                                                        ExpressionType.Type)));

      if (attribute.InterfaceNames != null && attribute.InterfaceNames.Length > 0)
        traffic =
          new Traffic(Util.Array.Concat<Query>(traffic.Expressions, new QueryExpression(attribute.InterfaceNames, Operation.Equal,
                                                                                        ExpressionType.Interface)));

      return traffic;
    }
  }
}
