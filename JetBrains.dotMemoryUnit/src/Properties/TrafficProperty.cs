namespace JetBrains.dotMemoryUnit.Properties
{
  /// <summary>
  /// What a traffic query is written against: the lambda in Traffic.Where receives this singleton.
  /// </summary>
  public class TrafficProperty
  {
    public static readonly TrafficProperty Instance = new TrafficProperty();

    private TrafficProperty()
    {
    }

    public NamespaceProperty Namespace
    {
      get { return NamespaceProperty.Instance; }
    }
  }
}
