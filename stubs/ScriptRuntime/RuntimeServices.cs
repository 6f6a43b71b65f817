// Stands in for Boo.Lang.Runtime.RuntimeServices of Unity's script runtime (Boo.Lang.dll): the
// late-bound operators, equality, truth test, unboxing and coercion that compiled UnityScript calls
// on values typed as object.
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public class RuntimeServices
	{
		public static string op_Addition(string p_lhs, string p_rhs)
		{
			return p_lhs + p_rhs;
		}

		public static string op_Addition(string p_lhs, object p_rhs)
		{
			return p_lhs + p_rhs;
		}

		public static string op_Addition(object p_lhs, string p_rhs)
		{
			return p_lhs + p_rhs;
		}

		/// <summary>
		/// A string on either side concatenates; two numbers add in the wider of their types
		/// (int with int stays int, any float or double gives float or double); anything else goes
		/// to a user-defined op_Addition of either operand's type.
		/// </summary>
		public static object op_Addition(object p_lhs, object p_rhs)
		{
			if (p_lhs is string || p_rhs is string)
			{
				return string.Concat(p_lhs, p_rhs);
			}
			if (IsNumeric(p_lhs) && IsNumeric(p_rhs))
			{
				switch (Promote(Type.GetTypeCode(p_lhs.GetType()), Type.GetTypeCode(p_rhs.GetType())))
				{
					case TypeCode.Decimal: return Convert.ToDecimal(p_lhs) + Convert.ToDecimal(p_rhs);
					case TypeCode.Double: return Convert.ToDouble(p_lhs) + Convert.ToDouble(p_rhs);
					case TypeCode.Single: return Convert.ToSingle(p_lhs) + Convert.ToSingle(p_rhs);
					case TypeCode.UInt64: return Convert.ToUInt64(p_lhs) + Convert.ToUInt64(p_rhs);
					case TypeCode.Int64: return Convert.ToInt64(p_lhs) + Convert.ToInt64(p_rhs);
					case TypeCode.UInt32: return Convert.ToUInt32(p_lhs) + Convert.ToUInt32(p_rhs);
					default: return Convert.ToInt32(p_lhs) + Convert.ToInt32(p_rhs);
				}
			}
			MethodInfo op = FindOperator("op_Addition", p_lhs, p_rhs);
			if (null == op)
			{
				throw new InvalidOperationException("Operator + cannot be used with " + TypeName(p_lhs) + " and " + TypeName(p_rhs) + ".");
			}
			return op.Invoke(null, new object[] { p_lhs, p_rhs });
		}

		/// <summary>
		/// The == of late-bound code: the same reference, numbers of any type with the same value,
		/// or values that Equals says are equal. A null side asks the other side's Equals, so an
		/// object that counts itself as null (a destroyed engine object) equals null.
		/// </summary>
		public static bool EqualityOperator(object p_lhs, object p_rhs)
		{
			if (p_lhs == p_rhs)
			{
				return true;
			}
			if (null == p_lhs)
			{
				return p_rhs.Equals(p_lhs);
			}
			if (null == p_rhs)
			{
				return p_lhs.Equals(p_rhs);
			}
			if (IsNumeric(p_lhs) && IsNumeric(p_rhs))
			{
				switch (Promote(Type.GetTypeCode(p_lhs.GetType()), Type.GetTypeCode(p_rhs.GetType())))
				{
					case TypeCode.Decimal: return Convert.ToDecimal(p_lhs) == Convert.ToDecimal(p_rhs);
					case TypeCode.Double:
					case TypeCode.Single: return Convert.ToDouble(p_lhs) == Convert.ToDouble(p_rhs);
					case TypeCode.UInt64: return Convert.ToUInt64(p_lhs) == Convert.ToUInt64(p_rhs);
					default: return Convert.ToInt64(p_lhs) == Convert.ToInt64(p_rhs);
				}
			}
			return p_lhs.Equals(p_rhs);
		}

		/// <summary>
		/// The truth test of late-bound code: null, false, a zero number and an empty string are
		/// false, every other value is true.
		/// </summary>
		public static bool ToBool(object p_value)
		{
			if (null == p_value)
			{
				return false;
			}
			if (p_value is bool)
			{
				return (bool)p_value;
			}
			if (IsNumeric(p_value))
			{
				return Convert.ToDouble(p_value) != 0.0;
			}
			string text = p_value as string;
			if (null != text)
			{
				return text.Length > 0;
			}
			return true;
		}

		public static int UnboxInt32(object p_value)
		{
			if (p_value is int)
			{
				return (int)p_value;
			}
			return CheckNumeric(p_value).ToInt32(CultureInfo.InvariantCulture);
		}

		public static double UnboxDouble(object p_value)
		{
			if (p_value is double)
			{
				return (double)p_value;
			}
			return CheckNumeric(p_value).ToDouble(CultureInfo.InvariantCulture);
		}

		public static float UnboxSingle(object p_value)
		{
			if (p_value is float)
			{
				return (float)p_value;
			}
			return CheckNumeric(p_value).ToSingle(CultureInfo.InvariantCulture);
		}

		public static bool UnboxBoolean(object p_value)
		{
			if (p_value is bool)
			{
				return (bool)p_value;
			}
			return CheckNumeric(p_value).ToBoolean(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Converts a value to the type the code declared for it: null stays null, a value of that
		/// type is returned as it is, numbers convert between numeric types, and a user-defined
		/// implicit or explicit conversion of either type is used. A value nothing converts is
		/// returned unchanged, so the caller's cast reports the mismatch.
		/// </summary>
		public static object Coerce(object p_value, Type p_toType)
		{
			if (null == p_value || p_toType.IsInstanceOfType(p_value))
			{
				return p_value;
			}
			if (IsNumeric(p_value) && IsNumericType(p_toType))
			{
				return Convert.ChangeType(p_value, p_toType, CultureInfo.InvariantCulture);
			}
			if (p_toType == typeof(ICallable) && p_value is Delegate)
			{
				return new DelegateCallable((Delegate)p_value);
			}
			MethodInfo conversion = FindConversion(p_value.GetType(), p_toType);
			if (null != conversion)
			{
				return conversion.Invoke(null, new object[] { p_value });
			}
			return p_value;
		}

		/// <summary>A method coerced to a callable: it gets as many of the call's arguments as it takes, missing ones as null.</summary>
		private class DelegateCallable : ICallable
		{
			private Delegate m_target;

			public DelegateCallable(Delegate p_target)
			{
				m_target = p_target;
			}

			public object Call(object[] p_args)
			{
				object[] args = new object[m_target.Method.GetParameters().Length];
				System.Array.Copy(p_args, args, Math.Min(args.Length, p_args.Length));
				return m_target.DynamicInvoke(args);
			}
		}

		private static bool IsNumeric(object p_value)
		{
			return null != p_value && IsNumericType(p_value.GetType());
		}

		private static bool IsNumericType(Type p_type)
		{
			switch (Type.GetTypeCode(p_type))
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return !p_type.IsEnum;
				default:
					return false;
			}
		}

		/// <summary>The type both operands of a numeric operator are widened to.</summary>
		private static TypeCode Promote(TypeCode p_lhs, TypeCode p_rhs)
		{
			if (p_lhs == TypeCode.Decimal || p_rhs == TypeCode.Decimal)
			{
				return TypeCode.Decimal;
			}
			if (p_lhs == TypeCode.Double || p_rhs == TypeCode.Double)
			{
				return TypeCode.Double;
			}
			if (p_lhs == TypeCode.Single || p_rhs == TypeCode.Single)
			{
				return TypeCode.Single;
			}
			if (p_lhs == TypeCode.UInt64 && p_rhs == TypeCode.UInt64)
			{
				return TypeCode.UInt64;
			}
			if (p_lhs == TypeCode.UInt32 && p_rhs == TypeCode.UInt32)
			{
				return TypeCode.UInt32;
			}
			if (p_lhs == TypeCode.UInt64 || p_rhs == TypeCode.UInt64 || p_lhs == TypeCode.Int64 || p_rhs == TypeCode.Int64 || p_lhs == TypeCode.UInt32 || p_rhs == TypeCode.UInt32)
			{
				return TypeCode.Int64;
			}
			return TypeCode.Int32;
		}

		/// <summary>Unboxing accepts numbers and booleans only, as the runtime does.</summary>
		private static IConvertible CheckNumeric(object p_value)
		{
			if (IsNumeric(p_value) || p_value is bool)
			{
				return (IConvertible)p_value;
			}
			if (null == p_value)
			{
				throw new NullReferenceException("Cannot unbox null.");
			}
			throw new InvalidCastException("Cannot unbox a value of type " + p_value.GetType() + ".");
		}

		private static MethodInfo FindOperator(string p_name, object p_lhs, object p_rhs)
		{
			Type lhsType = p_lhs == null ? null : p_lhs.GetType();
			Type rhsType = p_rhs == null ? null : p_rhs.GetType();
			foreach (Type type in new Type[] { lhsType, rhsType })
			{
				if (null == type)
				{
					continue;
				}
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					if (method.Name != p_name)
					{
						continue;
					}
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length == 2 && Accepts(parameters[0].ParameterType, p_lhs) && Accepts(parameters[1].ParameterType, p_rhs))
					{
						return method;
					}
				}
			}
			return null;
		}

		private static bool Accepts(Type p_type, object p_value)
		{
			return null == p_value ? !p_type.IsValueType : p_type.IsInstanceOfType(p_value);
		}

		private static MethodInfo FindConversion(Type p_fromType, Type p_toType)
		{
			foreach (Type type in new Type[] { p_toType, p_fromType })
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					if ((method.Name == "op_Implicit" || method.Name == "op_Explicit") && p_toType.IsAssignableFrom(method.ReturnType))
					{
						ParameterInfo[] parameters = method.GetParameters();
						if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(p_fromType))
						{
							return method;
						}
					}
				}
			}
			return null;
		}

		private static string TypeName(object p_value)
		{
			return null == p_value ? "null" : p_value.GetType().ToString();
		}
	}
}
