/*
 * Infix2RP converts a list of infix tokens to postfix order using an operator stack, and CalcRPN
 * evaluates postfix decimal tokens using a value stack. Tokens may be any objects; they are read
 * through ToString, and Infix2RP also trims them. The output list of Infix2RP is in the form
 * CalcRPN reads.
 */
using System;
using System.Collections;

namespace Fenroza.com.Zebra7.Utils
{
    class ReversePolishNotation
    {
        public ReversePolishNotation()
        {
        }

        /// <summary>
        /// Anything that is not a listed symbol, such as a number, gets the highest rank 5. An
        /// operand therefore waits on the stack only until the next token pushes it to the output.
        /// "=" has the lowest rank and flushes everything above an open parenthesis.
        /// </summary>
        private static int Priority(string S)
        {
            S = S.Trim();
            int rv = 0;
            switch (S)
            {
                case "=":
                    rv = 0;
                    break;
                case ")":
                    rv = 1;
                    break;
                case "+":
                    rv = 2;
                    break;
                case "-":
                    rv = 2;
                    break;
                case "*":
                    rv = 3;
                    break;
                case "/":
                    rv = 3;
                    break;
                case "(":
                    rv = 4;
                    break;
                default:
                    rv = 5;
                    break;
            }
            return rv;
        }

        /// <summary>
        /// Trace for 1 + 2 * 3: "1" goes out when "+" arrives and "2" when "*" arrives. "+" stays
        /// because "*" ranks higher, and the end drains 3, * and +, giving 1 2 3 * +. Empty tokens
        /// are skipped.
        /// </summary>
        public static ArrayList Infix2RP(ArrayList inList)
        {
            ArrayList outList = new ArrayList();
            ArrayList stack = new ArrayList();
            for (int n = 0; n < inList.Count; n++)
            {
                string s = inList[n].ToString().Trim();
                if (s.Length == 0)
                {
                    continue;
                }

                // Pops while the top ranks at least as high as s, but never past "(", which keeps
                // a parenthesised group together.
                while (stack.Count != 0 && stack[stack.Count - 1].ToString() != "(" && Priority(s) <= Priority(stack[stack.Count - 1].ToString()))
                {
                    if (stack[stack.Count - 1].ToString() != "(" && stack[stack.Count - 1].ToString() != ")")
                    {
                        outList.Add(stack[stack.Count - 1].ToString());
                    }
                    stack.RemoveAt(stack.Count - 1);
                }
                if (s != ")")
                {
                    stack.Add(s);
                }
                else
                {
                    // A ")" is never pushed. The loop above has already emptied the stack down to
                    // "(", so this removes that "(". On an empty stack, RemoveAt throws
                    // ArgumentOutOfRangeException.
                    stack.RemoveAt(stack.Count - 1);
                }
            }

            // Whatever remains leaves in stack order, and an unmatched "(" is dropped.
            while (stack.Count != 0)
            {
                if (stack[stack.Count - 1].ToString() != "(" && stack[stack.Count - 1].ToString() != ")")
                {
                    outList.Add(stack[stack.Count - 1].ToString());
                }
                stack.RemoveAt(stack.Count - 1);
            }

            return outList;
        }

        /// <summary>
        /// Evaluates postfix tokens. Any token that is not a decimal is taken as an operator, and
        /// the second value popped is the left operand; a token that is none of + - * / throws its
        /// conversion error. Division by zero throws DivideByZeroException.
        /// </summary>
        public static decimal CalcRPN(ArrayList al)
        {
            ArrayList st = new ArrayList();
            decimal target = 0m;
            for (int i = 0; i < al.Count; i++)
            {
                try
                {
                    // Numbers parse with Convert.ToDecimal in the current culture, and a failed
                    // parse is what routes an operator to the catch branch. For 1 2 3 * +, the
                    // values 1, 2 and 3 are pushed, * leaves 6 and + leaves 7.
                    target = Convert.ToDecimal(al[i].ToString());
                    st.Add(target);
                }
                catch
                {
                    // An operator with fewer than two values on the stack throws
                    // ArgumentOutOfRangeException from this index.
                    decimal dec_2 = Convert.ToDecimal(st[st.Count - 1]);
                    st.RemoveAt(st.Count - 1);
                    decimal dec_1 = Convert.ToDecimal(st[st.Count - 1]);
                    st.RemoveAt(st.Count - 1);
                    if (al[i].ToString() == "/")
                    {
                        target = dec_1 / dec_2;
                    }
                    else if (al[i].ToString() == "*")
                    {
                        target = dec_1 * dec_2;
                    }
                    else if (al[i].ToString() == "-")
                    {
                        target = dec_1 - dec_2;
                    }
                    else if (al[i].ToString() == "+")
                    {
                        target = dec_1 + dec_2;
                    }
                    else
                    {
                        throw;
                    }
                    st.Add(target);
                }
            }
            // The top value is the result and any values left below it are ignored; an empty list
            // throws here.
            return Convert.ToDecimal(st[st.Count - 1]);
        }
    }

}
