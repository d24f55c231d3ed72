namespace JetBrains.dotMemoryUnit.Properties
{
  /// <summary>
  /// What an object query is written against: the lambda in GetObjects/GetNewObjects receives this
  /// singleton.
  /// </summary>
  public class ObjectProperty
  {
    public static readonly ObjectProperty Instance = new ObjectProperty();

    private ObjectProperty()
    {
    }
  }
}
