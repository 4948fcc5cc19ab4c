/*
 * Compares selected properties of one object with matching properties of another and returns the
 * ones whose values differ. Only public instance properties of the source that carry
 * CompareFieldAttribute are checked. The attribute supplies the target property name, a table name
 * copied into each result, and flags for missing targets and for treating zero and empty as equal.
 * Each value pair goes through trimmed string equality, then the zero/empty rule, then conversion
 * to the source property's type, then a numeric or string comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel.DataAnnotations;
namespace CompareObjField
{
    public static class CompareObj
    {
        /// <summary>
        /// 对比两个对象，差异性
        /// </summary>
        /// <typeparam name="TSource">对比的对象一对象，有CompareFieldAttribute标识该对象属性</typeparam>
        /// <typeparam name="TTarget">对比的对象二</typeparam>
        /// <param name="source">对比的对象一对象，有CompareFieldAttribute标识该对象属性</param>
        /// <param name="target">对比的对象二</param>
        /// <returns></returns>
        public static List<DifferenceField> CompareObjFieldValue<TSource, TTarget>(TSource source, TTarget target) where TSource : class where TTarget : class
        {
            List<DifferenceField> differences = new List<DifferenceField>();
            if (source == null)
            {
                throw new Exception("比较对象不能为空");
            }
            if (target == null)
            {
                throw new Exception("被比较对象不能为空");
            }

            Type sourceType = source.GetType();
            // The attribute lookup passes false for inherit, so the marker must sit on the
            // property declaration itself; unmarked properties are never compared.
            List<PropertyInfo> srcProperties = sourceType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(t => t.GetCustomAttributes(typeof(CompareFieldAttribute), false).FirstOrDefault() != null).ToList();
            Type targetType = target.GetType();
            // Matching is by exact, case-sensitive name, and GetProperties() without flags also
            // returns public static properties.
            List<PropertyInfo> targetProperties = targetType.GetProperties().ToList();
            foreach (PropertyInfo pro in srcProperties)
            {
                CompareFieldAttribute srcAttribute = pro.GetCustomAttributes(typeof(CompareFieldAttribute), false).FirstOrDefault() as CompareFieldAttribute;
                if (srcAttribute == null)
                {
                    continue;
                }
                string TargetFieldName = srcAttribute.TargetFieldName;//目标对象对应属性
                string TableName = srcAttribute.TableName;
                // An empty TargetFieldName falls back to the source property's own name; a null
                // one matches no property and is handled as a missing target.
                string targetFieldName = TargetFieldName != "" ? TargetFieldName : pro.Name;
                // Null source values become "", so later ToString calls never see null; a non-null
                // value keeps its own type for the result record.
                object sourceValue = pro.GetValue(source) != null ? pro.GetValue(source) : "";

                PropertyInfo targetPropertyInfo = targetProperties.FirstOrDefault(t => t.Name == targetFieldName);
                if (targetPropertyInfo == null)
                {
                    if (srcAttribute.TargetNotExistsSkip)
                    {
                        continue;
                    }
                    throw new Exception(string.Format("比较出现异常，目标对象[{0}]不存在[{1}]字段", targetType.Name, targetFieldName));

                }
                // The target side is reduced to a string here, so it must be converted back to the
                // source type before a typed comparison.
                string targetValue = targetPropertyInfo.GetValue(target) != null ? targetPropertyInfo.GetValue(target).ToString() : "";


                object DescribeAttribute = pro.GetCustomAttributes(typeof(DisplayAttribute), false).FirstOrDefault();
                string sourceDescribe = "";
                if (DescribeAttribute != null)
                {
                    sourceDescribe = (DescribeAttribute as DisplayAttribute).Name;
                }

                // Any exception from a conversion, such as a target string that cannot be parsed
                // as the source property's type, lands in the catch and is reported as a
                // difference instead of propagating.
                try
                {
                    //对象v1值相等
                    if (sourceValue.ToString().Trim() == targetValue.Trim() )
                    {

                        continue;
                    }
                    // This check uses untrimmed strings, so " 0" is not treated as zero here.
                    if (srcAttribute.ZeroEqualNullOrEmpt)
                    {
                        if ((sourceValue.ToString() == "" || sourceValue.ToString() == "0") && (targetValue == "" || targetValue == "0"))
                        {

                            continue;
                        }
                    }

                    // The type name is used to spot Nullable types so the underlying type, e.g.
                    // int for int?, is passed to Convert.ChangeType.
                    Boolean nullable = pro.PropertyType.ToString().Contains("System.Nullable");
                    object srcData = null;
                    if (string.IsNullOrEmpty(sourceValue.ToString()))
                    {
                        srcData = "";
                    }
                    else
                    {
                        if (nullable)
                        {
                            srcData = Convert.ChangeType(sourceValue, Nullable.GetUnderlyingType(pro.PropertyType));
                        }
                        else
                        {
                            srcData = Convert.ChangeType(sourceValue, pro.PropertyType);
                        }
                    }

                    object tarData = null;
                    // For an empty target with a numeric source, only the reported TargetValue
                    // becomes "0" and tarData stays empty. Example: source int 5 and target null
                    // give "5" against "", so a difference is added with TargetValue "0".
                    if (string.IsNullOrEmpty(targetValue))
                    {
                        if (srcData.ToString().IsNumber())
                        {
                            targetValue = "0";
                        }
                    }
                    else
                    {
                        if (nullable)
                        {
                            // Target strings are parsed with the current culture.
                            tarData = Convert.ChangeType(targetValue, Nullable.GetUnderlyingType(pro.PropertyType));
                        }
                        else
                        {
                            tarData = Convert.ChangeType(targetValue, pro.PropertyType);
                        }

                    }
                    if (tarData == null) tarData = "";
                    if (pro.PropertyType != typeof(string) && srcData.ToString().IsNumber() && tarData.IsNumber())
                    {

                        // Comparing as double absorbs formatting: source decimal 1.50 and target
                        // "1.5" fail the earlier string check, but both become 1.5 here, so
                        // nothing is recorded.
                        if (Math.Abs(Convert.ToDouble(srcData) - Convert.ToDouble(tarData)) > 0)
                        {


                            differences.Add(new DifferenceField { SourceDescribe = sourceDescribe, SourceFiledName = pro.Name, SourceValue = sourceValue, TargetValue = targetValue, TableName = TableName });



                        }
                    }
                    else if (srcData.ToString().Trim() != tarData.ToString().Trim())
                    {

                        differences.Add(new DifferenceField { SourceDescribe = sourceDescribe, SourceFiledName = pro.Name, SourceValue = sourceValue, TargetValue = targetValue, TableName = TableName });


                    }
                }
                catch (Exception)
                {
                    differences.Add(new DifferenceField { SourceDescribe = sourceDescribe, SourceFiledName = pro.Name, SourceValue = sourceValue, TargetValue = targetValue, TableName = TableName });


                }

            }
            // Results appear in the order the source properties were enumerated.
            return differences;
        }

        public static Boolean IsNumber(this object num)
        {
            try
            {
                Convert.ToDouble(num);
                return true;
            }
            catch
            {
                return false;
            }

        }

    }
    /// <summary>
    /// 差异项
    /// </summary>
    public class DifferenceField
    {
        /// <summary>
        /// 描述
        /// </summary>
        public string SourceDescribe { get; set; }
        /// <summary>
        /// 对象属性名称
        /// </summary>
        public string SourceFiledName { get; set; }
        /// <summary>
        /// 源对象值
        /// </summary>
        public object SourceValue { get; set; }
        /// <summary>
        /// 目标对象值
        /// </summary>
        public object TargetValue { get; set; }
        /// <summary>
        /// 数据库表格名
        /// </summary>
        public string TableName { get; set; }
    }


    /// <summary>
    /// Only properties can carry this marker.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CompareFieldAttribute : System.Attribute
    {
        /// <summary>
        /// 目标对象对应属性名
        /// </summary>
        public string TargetFieldName { get; set; }
        /// <summary>
        /// 数据库表格名
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 不存则跳过
        /// </summary>
        public bool TargetNotExistsSkip { get; set; }

        /// <summary>
        /// When true, "" and "0" on the two sides count as equal. For example, a null int? source
        /// against a target "0" yields no difference.
        /// </summary>
        public bool ZeroEqualNullOrEmpt { get; set; }

        /// <summary>
        /// This is the only constructor that turns ZeroEqualNullOrEmpt on; [CompareField] with no
        /// arguments binds here rather than to the all-optional overload.
        /// </summary>
        public CompareFieldAttribute()
        {
            TargetFieldName = "";
            TableName = "";
            TargetNotExistsSkip = false;
            ZeroEqualNullOrEmpt = true;
        }
        /// <summary>
        /// Leaves TableName null and both flags false, so a null table name reaches
        /// DifferenceField.
        /// </summary>
        public CompareFieldAttribute(string targetFieldName)
        {
            TargetFieldName = targetFieldName;

        }
        /// <summary>
        /// ZeroEqualNullOrEmpt stays false here unless it is set as a named property in the
        /// attribute usage.
        /// </summary>
        public CompareFieldAttribute(string targetFieldName = "", string tableName = "", bool targetNotExistsSkip = false)
        {
            TargetFieldName = targetFieldName;
            TableName = tableName;
            TargetNotExistsSkip = targetNotExistsSkip;
        }

    }
}
