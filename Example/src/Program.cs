/*
 * Builds a Product and a ProductRecord whose values differ, compares them with
 * CompareObj.CompareObjFieldValue, and prints one line for each difference returned.
 */
using CompareObjField;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Example
{
    public class Product
    {
        [Display(Name = "Product name")]
        [CompareField]
        public string Name { get; set; }
        [Display(Name = "Unit price")]
        [CompareField("UnitPrice", "T_Product")]
        public decimal Price { get; set; }
    }

    public class ProductRecord
    {
        public string Name { get; set; }
        public decimal UnitPrice { get; set; }
    }

    public class Program
    {
        public static void Main()
        {
            Product product = new Product { Name = "Pen", Price = 2.50m };
            ProductRecord record = new ProductRecord { Name = "Pencil", UnitPrice = 3m };
            List<DifferenceField> differences = CompareObj.CompareObjFieldValue(product, record);
            foreach (DifferenceField difference in differences)
            {
                // The parentheses hold the source property name. SourceDescribe holds the Display
                // name, such as "Unit price".
                Console.WriteLine("[{0}] {1} ({2}): {3} -> {4}", difference.TableName, difference.SourceDescribe, difference.SourceFiledName, difference.SourceValue, difference.TargetValue);
            }
        }
    }
}
