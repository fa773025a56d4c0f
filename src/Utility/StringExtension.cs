/*
 * Evaluates formula text by recursive descent. Evaluate builds a FormulaParser, whose parse
 * methods all move one shared cursor, _pos, from left to right. Each grammar level calls the next
 * tighter one (sum, then product, then signed, then atom), and brackets and function arguments go
 * back into sum. Parse must use up the whole text. Every error reports where the cursor stood when
 * it failed, and only at the end is the double converted to T.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace RensaNix.SyreTia.Utility
{
    public static class StringExtension
    {
        /// <summary>
        /// 计算公式
        /// Evaluates an arithmetic formula from the data once its values are filled in, e.g.
        /// "100*(1+0.1*2)" gives 120, and converts the result to T. It knows numbers (with '.' for
        /// decimals and an optional exponent such as 1E-05), + - * /, a sign in front of a number
        /// or bracket, brackets, and the functions abs, floor, ceil, round, sqrt, min, max and pow
        /// (names in any case, arguments split by ','). * and / bind tighter than + and -, and
        /// equal operators go left to right. The sum is worked out in double. A formula it cannot
        /// read throws a FormatException naming the place.
        /// </summary>
        public static T Evaluate<T>(this string formula)
        {
            var parser = new FormulaParser(formula);
            double result = parser.Parse();
            // Converting to int rounds to the nearest value with halves to even, so 2.5 gives 2
            // and 3.5 gives 4; NaN, infinity or an out-of-range result throws OverflowException
            // instead.
            return (T)Convert.ChangeType(result, typeof(T), CultureInfo.InvariantCulture);
        }

        private class FormulaParser
        {
            private readonly string _text;
            private int _pos;

            public FormulaParser(string text)
            {
                // Null is read as empty text, so both reach ParseAtom with nothing to read and
                // throw "a value is missing".
                _text = text ?? string.Empty;
            }

            public double Parse()
            {
                double value = ParseSum();
                SkipSpaces();
                // Text left after a complete sum is an error, e.g. "2 3" stops at '3' and "(1+2))"
                // at the last ')'.
                if (_pos < _text.Length)
                {
                    throw Error("unexpected '" + _text[_pos] + "'");
                }
                return value;
            }

            // sum := product (('+' | '-') product)*
            private double ParseSum()
            {
                double value = ParseProduct();
                // Each new term is folded into the running value, which makes "10-2-3" give
                // (10-2)-3 = 5, not 11.
                while (true)
                {
                    if (Accept('+'))
                    {
                        value += ParseProduct();
                    }
                    else if (Accept('-'))
                    {
                        value -= ParseProduct();
                    }
                    else
                    {
                        return value;
                    }
                }
            }

            // product := signed (('*' | '/') signed)*
            private double ParseProduct()
            {
                double value = ParseSigned();
                while (true)
                {
                    if (Accept('*'))
                    {
                        value *= ParseSigned();
                    }
                    else if (Accept('/'))
                    {
                        // Division by zero is not checked here; in double it gives infinity or
                        // NaN, which only fails later when converted to an integer type.
                        value /= ParseSigned();
                    }
                    else
                    {
                        return value;
                    }
                }
            }

            // signed := ('+' | '-') signed | atom
            private double ParseSigned()
            {
                // Signs nest and bind tighter than * and /, so "--2" gives 2 and "2*-3" gives -6.
                if (Accept('-'))
                {
                    return -ParseSigned();
                }
                if (Accept('+'))
                {
                    return ParseSigned();
                }
                return ParseAtom();
            }

            // atom := number | '(' sum ')' | name '(' sum (',' sum)* ')'
            private double ParseAtom()
            {
                SkipSpaces();
                if (_pos >= _text.Length)
                {
                    throw Error("a value is missing");
                }
                char c = _text[_pos];
                if (c == '(')
                {
                    _pos++;
                    double value = ParseSum();
                    Expect(')');
                    return value;
                }
                // A number may start with '.', e.g. ".5".
                if (char.IsDigit(c) || c == '.')
                {
                    return ParseNumber();
                }
                if (char.IsLetter(c))
                {
                    return ParseFunction();
                }
                throw Error("unexpected '" + c + "'");
            }

            private double ParseNumber()
            {
                int start = _pos;
                // Every run of digits and dots is collected, so "1.2.3" is read as one number that
                // TryParse then rejects.
                while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
                {
                    _pos++;
                }
                // Exponent part, as float formatting writes very small or large values (1E-05).
                if (_pos < _text.Length && (_text[_pos] == 'e' || _text[_pos] == 'E'))
                {
                    int mark = _pos;
                    _pos++;
                    if (_pos < _text.Length && (_text[_pos] == '+' || _text[_pos] == '-'))
                    {
                        _pos++;
                    }
                    if (_pos < _text.Length && char.IsDigit(_text[_pos]))
                    {
                        while (_pos < _text.Length && char.IsDigit(_text[_pos]))
                        {
                            _pos++;
                        }
                    }
                    else
                    {
                        // An 'e' without digits after it is given back, so "2e" reads 2 and Parse
                        // then fails on the leftover 'e'.
                        _pos = mark;
                    }
                }
                string number = _text.Substring(start, _pos - start);
                double value;
                // No leading sign is allowed here, since ParseSigned has already taken it; only
                // the exponent may carry one.
                if (!double.TryParse(number, NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent,
                        CultureInfo.InvariantCulture, out value))
                {
                    // The cursor is moved back so the error names where the bad number begins.
                    _pos = start;
                    throw Error("bad number '" + number + "'");
                }
                return value;
            }

            private double ParseFunction()
            {
                int start = _pos;
                // Names are letters only, so "log10" reads "log" and then fails when '(' is
                // expected at '1'.
                while (_pos < _text.Length && char.IsLetter(_text[_pos]))
                {
                    _pos++;
                }
                string name = _text.Substring(start, _pos - start).ToLowerInvariant();
                // A bare name such as "x+1" throws "'(' expected", so any value left unfilled in
                // the formula is caught here.
                Expect('(');
                // At least one argument is always parsed, so "max()" throws "a value is missing".
                // All arguments are read before the name is checked, so a bad argument is reported
                // ahead of an unknown name.
                var args = new List<double> { ParseSum() };
                while (Accept(','))
                {
                    args.Add(ParseSum());
                }
                Expect(')');

                switch (name)
                {
                    case "abs":
                        return Call(name, args, 1, a => Math.Abs(a[0]));
                    case "floor":
                        return Call(name, args, 1, a => Math.Floor(a[0]));
                    case "ceil":
                    case "ceiling":
                        return Call(name, args, 1, a => Math.Ceiling(a[0]));
                    case "round":
                        // Halves to even, as Mathf.Round does.
                        return Call(name, args, 1, a => Math.Round(a[0]));
                    case "sqrt":
                        // The square root of a negative value gives NaN rather than an error.
                        return Call(name, args, 1, a => Math.Sqrt(a[0]));
                    case "pow":
                        return Call(name, args, 2, a => Math.Pow(a[0], a[1]));
                    case "min":
                    case "max":
                        if (args.Count < 2)
                        {
                            _pos = start;
                            throw Error(name + " takes two or more values");
                        }
                        // Folds from the first value, e.g. max(1,5,3) goes 1, then 5, then 5.
                        double result = args[0];
                        for (int i = 1; i < args.Count; i++)
                        {
                            result = name == "min" ? Math.Min(result, args[i]) : Math.Max(result, args[i]);
                        }
                        return result;
                    default:
                        _pos = start;
                        throw Error("unknown function '" + name + "'");
                }
            }

            private double Call(string name, List<double> args, int count, Func<List<double>, double> func)
            {
                if (args.Count != count)
                {
                    // Unlike the other function errors, the position is left just after ')' rather
                    // than moved back to the name.
                    throw Error(name + " takes " + count + (count == 1 ? " value" : " values"));
                }
                return func(args);
            }

            private bool Accept(char c)
            {
                // Spaces are skipped before every token check, so they may stand between tokens
                // but not inside a number or name.
                SkipSpaces();
                if (_pos < _text.Length && _text[_pos] == c)
                {
                    _pos++;
                    return true;
                }
                return false;
            }

            private void Expect(char c)
            {
                if (!Accept(c))
                {
                    throw Error("'" + c + "' expected");
                }
            }

            private void SkipSpaces()
            {
                while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
                {
                    _pos++;
                }
            }

            /// <summary>
            /// The exception is returned rather than thrown, so call sites write "throw Error(...)"
            /// and the compiler knows the branch ends there.
            /// </summary>
            private FormatException Error(string message)
            {
                return new FormatException(string.Format("Formula \"{0}\" at {1}: {2}", _text, _pos, message));
            }
        }
    }
}
