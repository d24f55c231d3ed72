/*
 * Reads three static RegistorHelper values without asserting anything, then uses reflection to
 * build an ObservableCollection of the Test enum and add each enum value whose integer is
 * non-negative.
 */
using MCR.Plugins.Truck.Core.Helper;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Reflection;

namespace TruckManagerPlugin.Test
{
    [TestClass]
    public class UnitTest1
    {
        [TestMethod]
        public void TestMethod1()
        {
            // The test passes unless a getter throws.
            var multiCameraVersion = RegistorHelper.MultiCameraVersion;
            var productType = RegistorHelper.ProductType;
            var deviceSerialNumber = RegistorHelper.DeviceSerialNumber;
        }

        [TestMethod]
        public void Test()
        {
            var systemAssembly = Assembly.Load("System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            var typeArgument = typeof(Test);
            // The backtick-1 suffix is the generic arity that GetType needs to find the open
            // generic type.
            var concreteType = systemAssembly.GetType("System.Collections.ObjectModel.ObservableCollection`1").MakeGenericType(typeArgument);
            var instance = Activator.CreateInstance(concreteType);
            if (typeArgument.IsEnum)
            {
                foreach (var o in typeArgument.GetEnumValues())
                {
                    // All four members (0 to 3) pass this check, so the collection ends with four
                    // items.
                    if ((int)o > -1)
                    {
                        concreteType.GetMethod("Add").Invoke(instance, new[] { o });
                    }
                }
            }
        }
    }

    public enum Test
    {
        Test1,
        Test2,
        Test3,
        Test4
    }
}
