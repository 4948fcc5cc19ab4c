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
            int ii = 19;
            int i = 18;
            // Source leaves DateTime null while the target sets it, so the date field differs.
            CompareClass yc = new CompareClass
            {
                Age = 1,
                Amount = ii,
                FName = "19.00",
                IDCard = "000000200001010010"
            };
            CompareTarget yc1 = new CompareTarget
            {
                Age = 3,
                DateTime = DateTime.Now,
                Amount = i,
                FName = "19",
                IDCard = "000000200001010011"
            };
            // Every compared field differs here: Age 1 vs 3, Amount 19 vs 18, date null vs now,
            // and both strings.
            List<DifferenceField> result = CompareObjField.CompareObj.CompareObjFieldValue<CompareClass, CompareTarget>(yc, yc1);
            // The differences are printed as JSON, then each field is checked with its Display name.
            Console.Write(JsonConvert.SerializeObject(result));
            CollectionAssert.AreEquivalent(new[] { "年龄:Age", "数量:Amount", "日期:DateTime", "名称:FName", "身份证:IDCard" }, result.Select(t => t.SourceDescribe + ":" + t.SourceFiledName).ToList());
        }
    }


}
