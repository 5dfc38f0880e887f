/*
 * Query helpers. The OrderBy overload turns text such as "user.Name, role.Id desc" into chained
 * Queryable OrderBy/ThenBy calls by building expression trees over the entity's properties. Two
 * more helpers drain an IAsyncEnumerable into a count or a list. SearchProperty resolves every
 * path segment case-insensitively. An item whose path does not resolve is skipped silently instead
 * of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace CrmWebApi.Application.Common.Extensions
{
    public static class LinqExtension
    {

        /// <summary>
        /// شبه مرتب سازی داینامیک  
        /// order by statment Values as stringn : user.Name, role.Id desc
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="source"></param>
        /// <param name="orderByStrValues"> user.Name, role.Id desc</param>
        /// <returns></returns>  

        public static IQueryable<TEntity> OrderBy<TEntity>(this IQueryable<TEntity> source, string orderByStrValues)
           where TEntity : class
        {
            // Each applied item wraps the expression built so far, so sort keys take effect in the
            // order they appear in the text.
            Expression resultExpression = source.Expression;
            var orderByAsString = "OrderBy";
            var orderByDescAsString = "OrderByDescending";

            // Whitespace-only text passes this check. It becomes a single empty field name that
            // matches no property, so the query comes back unordered.
            if (string.IsNullOrEmpty(orderByStrValues))
                return source;
            // Items are split on commas and trimmed, so "Name , Id desc" yields "Name" and "Id
            // desc".
            var orderByItems = orderByStrValues.Trim().Split(',').Select(x => x.Trim()).ToList();
            foreach (var orderByItem in orderByItems)
            {
                // The direction comes from a case-insensitive DESC suffix: "role.Id desc" gives
                // OrderByDescending, while "Name" or "Name asc" gives ascending.
                var methodName = orderByItem.ToUpper().EndsWith("DESC") ? orderByDescAsString : orderByAsString;
                // The field path is the text before the first space, for example "role.Id desc"
                // gives "role.Id".
                var fieldPath = orderByItem.Split(' ')[0].Trim(); //fieldName

                var type = typeof(TEntity);
                var parameter = Expression.Parameter(type, "p");
                PropertyInfo property;
                MemberExpression propertyAccess;
                if (fieldPath.Contains('.')) //user.Name
                {
                    var orderByparts = fieldPath.Split('.');
                    string orderingKeyProp = orderByparts[0];
                    property = SearchProperty(typeof(TEntity), orderingKeyProp);
                    if (property == null)
                        continue;

                    //رکوئسست چند تایی 
                    propertyAccess = Expression.MakeMemberAccess(parameter, property);

                    // Each later segment is looked up on the previous property's type. "user.Name"
                    // builds p => p.User.Name, with casing taken from the real property names.
                    for (int i = 1; i < orderByparts.Length; i++)
                    {
                        property = SearchProperty(property.PropertyType, orderByparts[i]);
                        if (property == null)
                            break;
                        propertyAccess = Expression.MakeMemberAccess(propertyAccess, property);
                    }
                    // An unknown later segment skips the whole item too.
                    if (property == null)
                        continue;
                }
                else
                {
                    //رکوئست تک گسترده
                    property = SearchProperty(type, fieldPath);
                    if (property == null)
                        continue;

                    propertyAccess = Expression.MakeMemberAccess(parameter, property);

                }

                // The lambda's return type is the type of the last resolved property, and that
                // type becomes the second generic argument of the call below.
                var orderByLambda = Expression.Lambda(propertyAccess, parameter);


                // This calls the static Queryable method by name with generic arguments TEntity
                // and the key type. Quote is needed because the Queryable methods take
                // Expression<Func<>> and not a compiled delegate.
                resultExpression = Expression.Call(
                    typeof(Queryable),
                    methodName,
                    new Type[] { type, property.PropertyType },
                    resultExpression,
                    Expression.Quote(orderByLambda));

                // The switch to ThenBy happens only after an item is applied. If the first item is
                // skipped, the next valid item still starts with OrderBy.
                orderByAsString = "ThenBy";
                orderByDescAsString = "ThenByDescending";
            }
            return source.Provider.CreateQuery<TEntity>(resultExpression);
        }

        /// <summary>
        /// تابع تشخیص فیلد با رشته
        /// </summary>
        static PropertyInfo SearchProperty(Type type, string propertyName)
        {
            // Returns the first property whose name matches ignoring case, or null when none
            // matches. GetProperties includes inherited public properties.
            foreach (var property in type.GetProperties())
                if (property.Name.ToLower() == propertyName.ToLower())
                    return property;
            return null;
        }

        /// <summary>
        /// Enumerates the whole sequence once just to count it, so the sequence is consumed and the
        /// items are discarded.
        /// </summary>
        public static async Task<int> GetCountAsync<T>(this IAsyncEnumerable<T> asyncEnumerable)
        {
            int count = 0;
            await foreach (var item in asyncEnumerable)
            {
                count++;
            }
            return count;
        }
        /// <summary>
        /// Collects every item in the order it was produced. An empty sequence gives an empty list,
        /// not null.
        /// </summary>
        public static async Task<List<T>> ConvertToListAsync<T>(this IAsyncEnumerable<T> asyncEnumerable)
        {
            List<T> list = new List<T>();
            await foreach (var item in asyncEnumerable)
            {
                list.Add(item);
            }
            return list;
        }

    }
}
