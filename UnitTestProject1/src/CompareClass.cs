using CompareObjField;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace UnitTestProject1
{
    public class CompareClass
    {
        /// <summary>
        /// Display names are the labels the comparison can report; the nullable numeric and date
        /// fields set ZeroEqualNullOrEmpt explicitly.
        /// </summary>
        [Display(Name = "年龄")]
        [CompareObjField.CompareFieldAttribute(ZeroEqualNullOrEmpt = true)]
        public Nullable<int> Age { get; set; }
        [Display(Name = "数量")]
        [CompareObjField.CompareFieldAttribute(ZeroEqualNullOrEmpt = true)]
        public Nullable<decimal> Amount { get; set; }
        [Display(Name = "日期")]
        [CompareObjField.CompareFieldAttribute(ZeroEqualNullOrEmpt = true)]
        public Nullable<DateTime> DateTime { get; set; }
        /// <summary>
        /// FName and IDCard use the parameterless attribute, which turns ZeroEqualNullOrEmpt on too;
        /// as strings, "19.00" and "19" still compare as different text.
        /// </summary>
        [Display(Name = "名称")]
        [CompareObjField.CompareFieldAttribute]
        public string FName { get; set; }
        [Display(Name = "身份证")]
        [CompareObjField.CompareFieldAttribute]
        public string IDCard { get; set; }
    }

    /// <summary>
    /// Target type carries no attributes; its properties share names and types with CompareClass so
    /// fields can be paired by name.
    /// </summary>
    public class CompareTarget
    {
        public Nullable<int> Age { get; set; }
        public Nullable<decimal> Amount { get; set; }
        public Nullable<DateTime> DateTime { get; set; }
        public string FName { get; set; }
        public string IDCard { get; set; }
    }
}
