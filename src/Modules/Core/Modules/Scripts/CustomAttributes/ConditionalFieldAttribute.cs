/*
 * Marks a serialized field so an inspector drawer can choose whether to show it based on another
 * serialized field; the attribute holds only that field's name, the values to compare against and
 * an inverse flag.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Modules.Core.Modules.Scripts.CustomAttributes
{
	/// <summary>
	/// Use [ConditionalField(nameof(fieldToCheck)] to hide field in inspector unless something other has been selected.
	/// <para/>
	/// Given field will be used to check if serialized property should be displayed. Note that target field must also be serialized.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class ConditionalFieldAttribute : PropertyAttribute 
	{
		public readonly string FieldToCheck;
		public readonly string[] CompareValues;
		public readonly bool Inverse;

		public ConditionalFieldAttribute(string fieldToCheck, bool compareValue)
		{
			FieldToCheck = fieldToCheck;
			CompareValues = new[] { compareValue.ToString().ToUpper() };
		}

		public ConditionalFieldAttribute(bool useMethod, string method, bool inverse)
		{
			FieldToCheck = method;
			Inverse = inverse;
		}
	}
}
