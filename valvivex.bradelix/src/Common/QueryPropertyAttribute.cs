/*
 * Marks properties whose values are written into a URL query string or into placeholders in a
 * path.
 */
using valvivex.bradelix.Helpers;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{
	[ComVisible(false)]
	[AttributeUsage(AttributeTargets.Property)]
	public class QueryPropertyAttribute : Attribute
	{
		public string QueryName { get; set; }
		public bool IsRequired { get; set; }
		public bool ChangeKeyToValue { get; set; }

		/// <summary>
		/// Uses the public properties of T, not the object's runtime type. With ChangeKeyToValue,
		/// {QueryName} is replaced by the trimmed value with newlines removed: for QueryName id and
		/// value " 42 ", /items/{id} becomes /items/42, and a null value deletes the placeholder.
		/// Otherwise name, value (null becomes empty text) and IsRequired go to UrlHelper.
		/// </summary>
		public static void ModifyQuery<T>(ref string sourceQuery, object sourceObject)
		{
			// A null object leaves the query unchanged.
			if (sourceObject == null)
				return;

			Type type = typeof(T);
			PropertyInfo[] properties = type.GetProperties();

			foreach (var property in properties)
			{
				QueryPropertyAttribute attribute = property.GetCustomAttributes(typeof(QueryPropertyAttribute), false).FirstOrDefault() as QueryPropertyAttribute;
				if (attribute != null)
				{
					object value = property.GetValue(sourceObject);
					string queryName = attribute.QueryName;
					sourceQuery = attribute.ChangeKeyToValue 
						? sourceQuery.Replace($"{{{queryName}}}", value?.ToString().Trim().Replace(Environment.NewLine, "")) 
						: UrlHelper.AddOrUpdateQueryParameter(sourceQuery, attribute.IsRequired, 
						queryName, value?.ToString().Trim().Replace(Environment.NewLine, "") ?? "" ); // NOTE Convert int null na ""
				}
			}
		}
	}
}
