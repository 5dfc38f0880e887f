/*
 * Builds grid-field definitions from a type by reflection. Each public instance property of T
 * becomes one GenFormGridFieldCreateDto. Its caption, visibility, key flag, format string and
 * aggregation come from attributes on the property, and MapType gives its column type. The id,
 * form name, grid name and fkfSystem passed in are copied onto every row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using CrmWebApi.Domain.Attributes;
using CrmWebApi.Domain.Enums;
using CrmWebApi.Application.Common.Dtos.GenFormGridFields;

namespace CrmWebApi.Application.Common
{
    public static class GenFormGridFieldFactory
    {
        /// <summary>
        /// یک لیست از GenFormGridFieldCreateDto بر اساس پراپرتی‌های T و Attributeهاشون می‌سازه
        /// </summary>
        public static List<GenFormGridFieldCreateDto> CreateFrom<T>(
            int? id,
            string formName,
            string gridName,
            int? fkfSystem)
        {
            // .NET does not guarantee the order GetProperties returns, and that order decides the
            // row numbers assigned below.
            var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // Select is lazy, but the ToList at the end runs it immediately, once per property, so
            // the rows are numbered 1, 2, 3 and so on with no gaps.
            int rowNumber = 1;
            return properties.Select(p =>
            {
               

                // گرفتن DisplayAttribute برای گرفتن نام
                var displayAttr = p.GetCustomAttribute<DisplayAttribute>();
                // Uses the Display name when one is set, otherwise the property name. For example,
                // ActivityName with Display(Name = "اسم فعالیت") gets that caption.
                string displayName = displayAttr?.Name ?? p.Name;
                // A property without VisibleAttribute is hidden. Only an explicit Visible(true)
                // shows the column.
                bool visible = false;
                var visibleAttr = p.GetCustomAttribute<VisibleAttribute>();
                if (visibleAttr != null)
                {
                    visible = visibleAttr.Visible;
                }
                bool isPK = false;
                var pkfAttr = p.GetCustomAttribute<PkfAttribute>();
                // isPK stays false unless PkfAttribute is present, and then it takes that
                // attribute's Type value.
                if (pkfAttr != null) isPK = pkfAttr.Type;


                // گرفتن فرمت از DisplayFormatAttribute
                var formatAttr = p.GetCustomAttribute<DisplayFormatAttribute>();
                // With no DisplayFormat attribute, or one without a format string, the format is
                // the empty string.
                string format =
                    formatAttr?.DataFormatString ?? "";

                var aggAttr = p.GetCustomAttribute<AggregationAttribute>();
                AggType? aggregationType = null;

                if (aggAttr != null)
                {
                    aggregationType = aggAttr.Type;  // نوع تجمیع از ویژگی
                }

                // The arguments are positional, so they must stay in the constructor's parameter
                // order. A null id becomes 0, blank names become "", rowNumber++ passes the
                // current number and then advances it, and the flag after the literal true is set
                // exactly when an aggregation attribute was found.
                return new GenFormGridFieldCreateDto(
                    0,
                    id ?? 0,
                   string.IsNullOrWhiteSpace(formName)?"":formName,
                    string.IsNullOrWhiteSpace(gridName) ? "" : gridName,
                    false,
                    true,
                    p.Name,
                    displayName,
                    MapType(p.PropertyType),
                    format,
                    visible,
                    "100",
                    (short)(rowNumber++),
                    null,
                    true,
                    aggregationType !=null,
                    isPK,
                    aggregationType,
                    fkfSystem
                );
            }).ToList();
        }

        /// <summary>
        /// Matches exact types only. Nullable types such as int?, DateTime? or Guid, and enums,
        /// equal none of these, so they fall through to "text".
        /// </summary>
        private static string MapType(Type type)
        {
            if (type == typeof(string)) return "text";
            if (type == typeof(int) || type == typeof(long) || type == typeof(short)) return "number";
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal)) return "decimal";
            if (type == typeof(bool)) return "checkbox";
            if (type == typeof(DateTime)) return "date";
            return "text"; // fallback
        }
    }
}
