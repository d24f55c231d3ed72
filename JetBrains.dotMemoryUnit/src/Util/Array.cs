/*
 * Array-joining helpers in a class named Array, which is why System.Array is spelled out inside
 * it. They append one item, prepend one item, or join two arrays; for example, appending c to [a,
 * b] gives [a, b, c].
 */
using System;

namespace JetBrains.dotMemoryUnit.Util
{
  internal static class Array
  {
    public static T[] Concat<T>(T[] head, T tail)
    {
      var result = new T[head.Length + 1];
      System.Array.Copy(head, result, head.Length);
      result[head.Length] = tail;
      return result;
    }

    public static T[] Concat<T>(T head, T[] tail)
    {
      var result = new T[tail.Length + 1];
      result[0] = head;
      System.Array.Copy(tail, 0, result, 1, tail.Length);
      return result;
    }

    public static T[] Concat<T>(T[] head, params T[] tail)
    {
      var result = new T[head.Length + tail.Length];
      System.Array.Copy(head, result, head.Length);
      System.Array.Copy(tail, 0, result, head.Length, tail.Length);
      return result;
    }
  }
}
