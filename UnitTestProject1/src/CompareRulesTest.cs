/*
 * Unit tests that fix how CompareObj.CompareObjFieldValue pairs source properties marked with
 * CompareField against target properties, and which pairs it returns as differences. Each small
 * source and target class sets up one rule: a renamed target with a table name, a missing target
 * with and without skipping, zero treated as null, and equal values stored in different forms
 * beside a target type that cannot be converted. Each test calls the static comparer directly and
 * checks the returned DifferenceField list. The last test checks the IsNumber extension.
 */
using CompareObjField;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace UnitTestProject1
{
    /// <summary>
    /// Its Name is paired with the target's Code property, and any difference is tagged with table
    /// T_Item.
    /// </summary>
    public class NamedSource
    {
        [Display(Name = "编码")]
        [CompareField("Code", "T_Item")]
        public string Name { get; set; }
    }

    public class NamedTarget
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// NamedTarget has no property called Missing, so using this class with NamedTarget reaches the
    /// missing-target path.
    /// </summary>
    public class MissingSource
    {
        [CompareField]
        public string Missing { get; set; }
    }

    public class SkipSource
    {
        [CompareField(TargetNotExistsSkip = true)]
        public string Missing { get; set; }
    }

    public class ZeroSource
    {
        /// <summary>
        /// Only this property opts in to treating 0 as equal to a null target. Score has no such
        /// setting.
        /// </summary>
        [CompareField(ZeroEqualNullOrEmpt = true)]
        public int? Count { get; set; }
        [CompareField("Score")]
        public int? Score { get; set; }
    }

    public class ZeroTarget
    {
        public int? Count { get; set; }
        public int? Score { get; set; }
    }

    public class ValueSource
    {
        [CompareField]
        public decimal Price { get; set; }
        [CompareField]
        public string Text { get; set; }
        [CompareField]
        public int Count { get; set; }
    }

    public class ValueTarget
    {
        public decimal Price { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// This is a string while the source Count is an int, so the value "five" cannot be read as
        /// a number.
        /// </summary>
        public string Count { get; set; }
    }

    [TestClass]
    public class CompareRulesTest
    {
        [TestMethod]
        public void TargetFieldNamePairsAndReportsTableName()
        {
            List<DifferenceField> result = CompareObj.CompareObjFieldValue(new NamedSource { Name = "A01" }, new NamedTarget { Code = "A02" });
            Assert.HasCount(1, result);
            Assert.AreEqual("编码", result[0].SourceDescribe);
            Assert.AreEqual("Name", result[0].SourceFiledName);
            Assert.AreEqual("A01", result[0].SourceValue);
            Assert.AreEqual("A02", result[0].TargetValue);
            Assert.AreEqual("T_Item", result[0].TableName);
        }

        [TestMethod]
        public void MissingTargetPropertyThrowsUnlessSkipped()
        {
            // ThrowsExactly rejects subclasses, so a missing target must throw a plain Exception.
            // With TargetNotExistsSkip set, the same input returns no differences.
            Assert.ThrowsExactly<Exception>(() => CompareObj.CompareObjFieldValue(new MissingSource { Missing = "x" }, new NamedTarget()));
            Assert.IsEmpty(CompareObj.CompareObjFieldValue(new SkipSource { Missing = "x" }, new NamedTarget()));
        }

        [TestMethod]
        public void NullSourceOrTargetThrows()
        {
            // A null on either side must also throw exactly Exception, not a subclass such as
            // ArgumentNullException.
            Assert.ThrowsExactly<Exception>(() => CompareObj.CompareObjFieldValue<NamedSource, NamedTarget>(null, new NamedTarget()));
            Assert.ThrowsExactly<Exception>(() => CompareObj.CompareObjFieldValue<NamedSource, NamedTarget>(new NamedSource(), null));
        }

        [TestMethod]
        public void ZeroEqualsNullOnlyWhenSet()
        {
            // Both source values are 0 and both target values are null. Only Count has
            // ZeroEqualNullOrEmpt, so only Score is expected as a difference.
            List<DifferenceField> result = CompareObj.CompareObjFieldValue(new ZeroSource { Count = 0, Score = 0 }, new ZeroTarget());
            Assert.HasCount(1, result);
            Assert.AreEqual("Score", result[0].SourceFiledName);
            Assert.AreEqual("0", result[0].TargetValue);
        }

        [TestMethod]
        public void EqualValuesAreSkippedAndUnconvertibleTargetIsReported()
        {
            // 19.00m against 19m and " abc " against "abc" are expected to count as equal. That
            // leaves Count as the only reported difference.
            List<DifferenceField> result = CompareObj.CompareObjFieldValue(new ValueSource { Price = 19.00m, Text = " abc ", Count = 5 }, new ValueTarget { Price = 19m, Text = "abc", Count = "five" });
            Assert.HasCount(1, result);
            Assert.AreEqual("Count", result[0].SourceFiledName);
            Assert.AreEqual("five", result[0].TargetValue);
        }

        [TestMethod]
        public void IsNumberTellsNumbersFromText()
        {
            // IsNumber can be called on a decimal and on a string.
            Assert.IsTrue(19.5m.IsNumber());
            Assert.IsFalse("abc".IsNumber());
        }
    }
}
