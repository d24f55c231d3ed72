namespace JetBrains.dotMemoryUnit.Client.Interface
{
  public enum Operation
  {
    None,
    Equal,
    NotEqual
  }
}
