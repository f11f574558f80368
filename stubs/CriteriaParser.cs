// Stand-in for the outside criteria language (DevExpress.Data.Filtering): the reader of the
// expression text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DevExpress.Data.Filtering.Exceptions;

namespace DevExpress.Data.Filtering {
	/// <summary>
	/// Reads, from the loosest binding to the tightest: Or, And, Not, one comparison
	/// (= &lt;&gt; &lt; &gt; &lt;= &gt;=), + -, * / %, a sign, then an operand: [Field], ?parameter,
	/// 12, 1.5, 'text' ('' for a quote), #2024-01-31#, True, False, null, Name(operands), an
	/// aggregate (Count, Sum, Min, Max, Avg) or a parenthesized expression. Keywords and aggregate
	/// names are read in any case; function names keep the case they are written in.
	/// </summary>
	class CriteriaParser {
		static readonly BinaryOperatorType[] comparisons = { BinaryOperatorType.LessOrEqual, BinaryOperatorType.GreaterOrEqual, BinaryOperatorType.NotEqual, BinaryOperatorType.Equal, BinaryOperatorType.Less, BinaryOperatorType.Greater };
		readonly string text;
		int position;

		CriteriaParser(string text) {
			this.text = text ?? string.Empty;
		}
		internal static CriteriaOperator Parse(string text) {
			CriteriaParser parser = new CriteriaParser(text);
			CriteriaOperator result = parser.ParseOr();
			parser.SkipSpaces();
			if(parser.position < parser.text.Length)
				throw parser.Error("Unexpected '" + parser.text[parser.position] + "'");
			return result;
		}
		CriteriaOperator ParseOr() {
			return ParseChain(ParseAnd, BinaryOperatorType.Or);
		}
		CriteriaOperator ParseAnd() {
			return ParseChain(ParseNot, BinaryOperatorType.And);
		}
		CriteriaOperator ParseNot() {
			if(Take("Not"))
				return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
			CriteriaOperator left = ParseAdditive();
			// Only the six comparisons are read after an operand in this stub. Forms of the
			// DevExpress criteria language such as Is Null, In and Between are not read here and
			// end in a CriteriaParserException.
			BinaryOperatorType? comparison = TakeOperator(comparisons);
			return comparison == null ? left : new BinaryOperator(left, ParseAdditive(), comparison.Value);
		}
		CriteriaOperator ParseAdditive() {
			return ParseChain(ParseMultiplicative, BinaryOperatorType.Plus, BinaryOperatorType.Minus);
		}
		CriteriaOperator ParseMultiplicative() {
			return ParseChain(ParseSign, BinaryOperatorType.Multiply, BinaryOperatorType.Divide, BinaryOperatorType.Modulo);
		}
		CriteriaOperator ParseChain(Func<CriteriaOperator> parseOperand, params BinaryOperatorType[] operatorTypes) {
			CriteriaOperator left = parseOperand();
			BinaryOperatorType? operatorType;
			while((operatorType = TakeOperator(operatorTypes)) != null)
				left = new BinaryOperator(left, parseOperand(), operatorType.Value);
			return left;
		}
		BinaryOperatorType? TakeOperator(BinaryOperatorType[] operatorTypes) {
			foreach(BinaryOperatorType operatorType in operatorTypes)
				if(Take(CriteriaPrinter.GetSymbol(operatorType)))
					return operatorType;
			return null;
		}
		CriteriaOperator ParseSign() {
			if(Take("-"))
				return new UnaryOperator(UnaryOperatorType.Minus, ParseSign());
			if(Take("+"))
				return new UnaryOperator(UnaryOperatorType.Plus, ParseSign());
			return ParseOperand();
		}
		CriteriaOperator ParseOperand() {
			SkipSpaces();
			if(position >= text.Length)
				throw Error("Unexpected end");
			char first = text[position];
			if(Take("(")) {
				CriteriaOperator inner = ParseOr();
				Expect(")");
				return inner;
			}
			if(first == '[') {
				string name = ReadUntil(']');
				if(name.Length == 0)
					throw Error("Empty field name");
				if(name.StartsWith(OperandParameter.PropertyPrefix, StringComparison.Ordinal))
					return new OperandParameter(name.Substring(OperandParameter.PropertyPrefix.Length));
				return new OperandProperty(name);
			}
			if(first == '?') {
				position++;
				return new OperandParameter(ReadIdentifier());
			}
			if(first == '\'')
				return new OperandValue(ReadString());
			if(first == '#') {
				DateTime date;
				if(!DateTime.TryParse(ReadUntil('#'), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
					throw Error("Invalid date");
				return new OperandValue(date);
			}
			if(char.IsDigit(first))
				return new OperandValue(ReadNumber());
			string identifier = ReadIdentifier();
			if(string.Equals(identifier, "True", StringComparison.OrdinalIgnoreCase) || string.Equals(identifier, "False", StringComparison.OrdinalIgnoreCase))
				return new OperandValue(string.Equals(identifier, "True", StringComparison.OrdinalIgnoreCase));
			if(string.Equals(identifier, "null", StringComparison.OrdinalIgnoreCase))
				return new OperandValue(null);
			Expect("(");
			List<CriteriaOperator> operands = new List<CriteriaOperator>();
			if(!Take(")")) {
				do {
					operands.Add(ParseOr());
				} while(Take(","));
				Expect(")");
			}
			Aggregate aggregate;
			if(!Enum.TryParse(identifier, true, out aggregate))
				return new FunctionOperator(identifier, operands);
			if(operands.Count > 1 || operands.Count == 0 && aggregate != Aggregate.Count)
				throw Error(aggregate + " takes one operand");
			return new AggregateOperand(aggregate, operands.Count == 0 ? null : operands[0]);
		}
		string ReadUntil(char close) {
			int end = text.IndexOf(close, position + 1);
			if(end < 0)
				throw Error("Missing '" + close + "'");
			string result = text.Substring(position + 1, end - position - 1);
			position = end + 1;
			return result;
		}
		string ReadString() {
			StringBuilder result = new StringBuilder();
			while(true) {
				result.Append(ReadUntil('\''));
				if(position >= text.Length || text[position] != '\'')
					return result.ToString();
				result.Append('\'');
			}
		}
		/// <summary>
		/// A number with a decimal point becomes a decimal in this stub, and no suffix is ever
		/// read. The DevExpress criteria language reads 1.5 as a double and needs an m suffix for a
		/// decimal.
		/// </summary>
		object ReadNumber() {
			int start = position;
			while(position < text.Length && char.IsDigit(text[position]))
				position++;
			if(position + 1 < text.Length && text[position] == '.' && char.IsDigit(text[position + 1])) {
				position++;
				while(position < text.Length && char.IsDigit(text[position]))
					position++;
			}
			string digits = text.Substring(start, position - start);
			decimal decimalValue;
			int intValue;
			long longValue;
			if(digits.IndexOf('.') >= 0) {
				if(decimal.TryParse(digits, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimalValue))
					return decimalValue;
			}
			else if(int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out intValue))
				return intValue;
			else if(long.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out longValue))
				return longValue;
			throw Error("Number too large");
		}
		string ReadIdentifier() {
			int start = position;
			while(position < text.Length && IsIdentifierChar(text[position]))
				position++;
			if(position == start || char.IsDigit(text[start]))
				throw Error(position < text.Length ? "Unexpected '" + text[position] + "'" : "Unexpected end");
			return text.Substring(start, position - start);
		}
		static bool IsIdentifierChar(char c) {
			return char.IsLetterOrDigit(c) || c == '_';
		}
		void SkipSpaces() {
			while(position < text.Length && char.IsWhiteSpace(text[position]))
				position++;
		}
		/// <summary>
		/// Takes the symbol or keyword at the current position; a keyword only as a whole word.
		/// </summary>
		bool Take(string symbol) {
			SkipSpaces();
			if(string.Compare(text, position, symbol, 0, symbol.Length, StringComparison.OrdinalIgnoreCase) != 0)
				return false;
			int end = position + symbol.Length;
			if(char.IsLetter(symbol[0]) && end < text.Length && IsIdentifierChar(text[end]))
				return false;
			position = end;
			return true;
		}
		void Expect(string symbol) {
			if(!Take(symbol))
				throw Error("Expected '" + symbol + "'");
		}
		CriteriaParserException Error(string message) {
			return new CriteriaParserException(string.Format(CultureInfo.InvariantCulture, "{0} at position {1}", message, position));
		}
	}
}
