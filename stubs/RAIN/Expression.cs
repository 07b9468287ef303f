// Stand-in for RAIN AI (RAIN.Representation): Expression, a value or memory variable set on a behaviour tree node.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using RAIN.Memory;

namespace RAIN.Representation
{
	// Understands a literal (number, true/false, "text") or the name of a memory variable.
	public class Expression
	{
		static readonly Regex Variable = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$");

		public string ExpressionAsEntered { get; set; }

		string Text
		{
			get { return (ExpressionAsEntered ?? string.Empty).Trim(); }
		}

		bool IsVariable
		{
			get { return Variable.IsMatch(Text) && Text != "true" && Text != "false"; }
		}

		public bool IsValid
		{
			get
			{
				object value;
				return IsVariable || TryParseLiteral(out value);
			}
		}

		public string VariableName
		{
			get { return IsVariable ? Text : string.Empty; }
		}

		/// <summary>
		/// Anything but a literal or a variable name, such as arithmetic or a comparison, throws
		/// FormatException here, unlike RAIN, which evaluates full expressions.
		/// </summary>
		public T Evaluate<T>(float aDeltaTime, RAINMemory aWorkingMemory)
		{
			object value;
			if (IsVariable)
				value = aWorkingMemory != null ? aWorkingMemory.GetItem(Text) : null;
			else if (!TryParseLiteral(out value))
				throw new FormatException("Not an expression: " + Text);

			if (value == null)
				return default(T);
			if (value is T)
				return (T)value;
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return ExpressionAsEntered ?? string.Empty;
		}

		bool TryParseLiteral(out object value)
		{
			string text = Text;
			int i;
			float f;
			value = null;
			if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
				value = text.Substring(1, text.Length - 2);
			else if (text == "true" || text == "false")
				value = text == "true";
			else if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				value = i;
			else if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				value = f;
			return value != null;
		}
	}
}
