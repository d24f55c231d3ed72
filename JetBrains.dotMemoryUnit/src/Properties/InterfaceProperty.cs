/*
 * Specializes the shared type-property logic for interfaces. It supplies the singleton, rejects
 * any type that is not an interface, and names the expression types used for open generic, pattern
 * and exact interface matches. The == and != operators yield Is and IsNot queries for a single
 * type instead of a bool.
 */
using System;
using System.Linq;
using JetBrains.dotMemoryUnit.Client.Interface;

namespace JetBrains.dotMemoryUnit.Properties
{
  public class InterfaceProperty : TypePropertyBase
  {
    public static readonly InterfaceProperty Instance = new InterfaceProperty();

    private InterfaceProperty()
    {
    }

    public static Query operator ==(InterfaceProperty _, Type type)
    {
      if (ReferenceEquals(_, null)) throw new ArgumentNullException();

      return _.Is(type);
    }

    public static Query operator !=(InterfaceProperty _, Type type)
    {
      if (ReferenceEquals(_, null)) throw new ArgumentNullException();

      return _.IsNot(type);
    }

    protected override TypePropertyBase PropertyInstance
    {
      get { return Instance; }
    }

    protected override void AssertArguments(Type[] typeList)
    {
      // A single class among the types fails the whole argument list with the resource message.
      if (typeList.Any(type => !type.IsInterface))
        throw new ArgumentException(Resources.InterfaceProperty_InvalidTypeException);
    }

    protected override ExpressionType OpenGenericExpressionType
    {
      get { return ExpressionType.OpenGenericInterface; }
    }

    protected override ExpressionType LikeExpressionType
    {
      get { return ExpressionType.InterfaceLike; }
    }

    protected override ExpressionType ExpressionType
    {
      get { return ExpressionType.Interface; }
    }
  }
}
