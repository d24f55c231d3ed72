/*
 * Holds one static helper that returns the sum of two integers.
 */
namespace LorviVel
{
    class TestClass
    {
        public static int Add(int a, int b)
        {
            return a + b;
        }
    }
}
