/*
 * Runs one test that gives a CompareClass and a CompareTarget different values in every shared
 * property, compares them, prints the differences and asserts which fields are reported.
 */
using CompareObjField;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnitTestProject1
{
    [TestClass]
    public class UnitTest1
    {
        [TestMethod]
        public void TestMethod1()
        {
            // DateTime is left null here while the target sets it, so the date field is expected
            // to differ too.
            CompareClass source = new CompareClass
            {
                Age = 1,
                Amount = 19,
                FName = "19.00",
                IDCard = "000000200001010010"
            };
            CompareTarget target = new CompareTarget
            {
                Age = 3,
                DateTime = DateTime.Now,
                Amount = 18,
                FName = "19",
                IDCard = "000000200001010011"
            };
            List<DifferenceField> result = CompareObjField.CompareObj.CompareObjFieldValue<CompareClass, CompareTarget>(source, target);
            // The differences are printed as JSON, then each field is checked with its Display name.
            Console.Write(JsonConvert.SerializeObject(result));
            // AreEquivalent ignores order but needs exactly these five entries, so any extra or
            // missing difference fails the test.
            CollectionAssert.AreEquivalent(new[] { "年龄:Age", "数量:Amount", "日期:DateTime", "名称:FName", "身份证:IDCard" }, result.Select(t => t.SourceDescribe + ":" + t.SourceFiledName).ToList());
        }
    }


}
