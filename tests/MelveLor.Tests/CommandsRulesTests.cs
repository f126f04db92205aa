/*
 * Command lists are built from Mark commands, which log their names, and
 * If/ElseIf/Else/EndCondition commands with literal expressions. The lists run through
 * CommandCollection.ExecuteCommands, and the log shows which Marks ran. The depth given to each
 * command places it: a condition at depth d governs the commands at depth d+1 up to the next
 * condition at depth d. Most tests call Expression.Evaluate,
 * ExpressionCollection.EvaluateExpressions and HelperClass directly. Only the Decrement test goes
 * through the fixture, writing and reading project items.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using MelveLor.Commands;
using MelveLor.Forms.Commands;
using MelveLor.Forms.Commands.Internal;
using MelveLor.Services;
using Xunit;

namespace MelveLor.Tests
{
	/// <summary>
	/// Rules of the command lists that buttons and events run: which branch of an
	/// If / ElseIf / Else / EndCondition block runs, how conditions compare and fold, and how
	/// bit numbers are read, with literal operands; and what Decrement writes to the test
	/// project's items.
	/// </summary>
	[Collection("Runtime")]
	public class CommandsRulesTests
	{
		private readonly RuntimeFixture F;

		public CommandsRulesTests(RuntimeFixture fixture)
		{
			F = fixture;
		}

		/// <summary>
		/// A command that appends its name to the shared log when executed; Clone keeps the same
		/// log and depth, so a copied list still reports into it.
		/// </summary>
		private class Mark : Command
		{
			private readonly List<string> m_Log;
			private readonly string m_Name;

			public Mark(List<string> log, string name, int depth) : base(depth)
			{
				m_Log = log;
				m_Name = name;
			}

			public override void Execute()
			{
				m_Log.Add(m_Name);
			}

			public override object Clone()
			{
				return new Mark(m_Log, m_Name, _depth);
			}
		}

		private static Expression Is(bool value)
		{
			// Compares two literal numbers: "1" = "1" is true, "1" = "2" is false.
			return new Expression("1", value ? "1" : "2", Operators.Equal);
		}

		private static IfCondition If(bool value, int depth)
		{
			return new IfCondition(Is(value), depth);
		}

		private static ElseIfCondition ElseIf(bool value, int depth)
		{
			return new ElseIfCondition(Is(value), depth);
		}

		/// <summary>
		/// Each factory receives the log before the list is built, so Marks write into the log
		/// returned here, in execution order.
		/// </summary>
		private static List<string> Run(params System.Func<List<string>, ICommand>[] commands)
		{
			var log = new List<string>();
			var list = new CommandCollection();
			foreach (var make in commands)
			{
				list.Add(make(log));
			}
			list.ExecuteCommands();
			return log;
		}

		private static System.Func<List<string>, ICommand> C(ICommand command)
		{
			// Wraps a ready command; it ignores the log.
			return log => command;
		}

		private static System.Func<List<string>, ICommand> M(string name, int depth)
		{
			return log => new Mark(log, name, depth);
		}

		// ---- ExecuteCommands: branches ----

		[Fact]
		public void FalseIfRunsElseBranchAndWhatFollowsEndIf()
		{
			// EndCondition closes the block, so the depth-0 "after" runs whichever branch was
			// taken.
			var log = Run(C(If(false, 0)), M("then", 1), C(new ElseCondition(0)), M("else", 1),
				C(new EndCondition(0)), M("after", 0));
			Assert.Equal(new[] { "else", "after" }, log);
		}

		[Fact]
		public void TrueIfSkipsElseIfAndElse()
		{
			var log = Run(C(If(true, 0)), M("then", 1), C(ElseIf(true, 0)), M("elseif", 1),
				C(new ElseCondition(0)), M("else", 1), C(new EndCondition(0)));
			Assert.Equal(new[] { "then" }, log);
		}

		[Fact]
		public void FirstTrueElseIfRunsAndLaterBranchesAreSkipped()
		{
			var log = Run(C(If(false, 0)), M("then", 1), C(ElseIf(true, 0)), M("elseif1", 1),
				C(ElseIf(true, 0)), M("elseif2", 1), C(new ElseCondition(0)), M("else", 1), C(new EndCondition(0)));
			// Once one ElseIf has run, a later true ElseIf and the Else are skipped.
			Assert.Equal(new[] { "elseif1" }, log);
		}

		[Fact]
		public void ElseRunsWhenIfAndElseIfAreFalse()
		{
			var log = Run(C(If(false, 0)), M("then", 1), C(ElseIf(false, 0)), M("elseif", 1),
				C(new ElseCondition(0)), M("else", 1), C(new EndCondition(0)));
			Assert.Equal(new[] { "else" }, log);
		}

		[Fact]
		public void NestedBlockInTakenBranchPicksItsOwnBranch()
		{
			// The false inner If picks its own Else, and "b", after the inner EndCondition, still
			// belongs to the taken outer branch.
			var log = Run(C(If(true, 0)), M("a", 1),
				C(If(false, 1)), M("inner-then", 2), C(new ElseCondition(1)), M("inner-else", 2), C(new EndCondition(1)),
				M("b", 1),
				C(new ElseCondition(0)), M("outer-else", 1), C(new EndCondition(0)), M("after", 0));
			Assert.Equal(new[] { "a", "inner-else", "b", "after" }, log);
		}

		[Fact]
		public void NestedBlockInSkippedBranchRunsNothing()
		{
			// The skipped outer branch skips its nested block even though that block's If is true.
			// In the Else branch the nested block decides for itself, and its ElseIf runs "y".
			var log = Run(C(If(false, 0)),
				C(If(true, 1)), M("inner-then", 2), C(new ElseCondition(1)), M("inner-else", 2), C(new EndCondition(1)),
				C(new ElseCondition(0)), M("outer-else", 1),
				C(If(false, 1)), M("x", 2), C(ElseIf(true, 1)), M("y", 2), C(new EndCondition(1)),
				C(new EndCondition(0)));
			Assert.Equal(new[] { "outer-else", "y" }, log);
		}

		[Fact]
		public void SecondBlockAtSameDepthStartsAfresh()
		{
			// The outcome of the first block does not carry into the second: the false If there
			// runs its Else, "c".
			var log = Run(C(If(true, 0)), M("a", 1), C(new EndCondition(0)),
				C(If(false, 0)), M("b", 1), C(new ElseCondition(0)), M("c", 1), C(new EndCondition(0)));
			Assert.Equal(new[] { "a", "c" }, log);
		}

		// ---- Expression.Evaluate ----

		[Fact]
		public void NumbersCompareByValueNotByText()
		{
			// As text "2" would sort after "10"; compared as numbers it is less, and "2.5" equals
			// "2.50".
			Assert.True(new Expression("2", "10", Operators.Less).Evaluate());
			Assert.True(new Expression("2.5", "2.50", Operators.Equal).Evaluate());
			Assert.True(new Expression("3", "3", Operators.GreaterOrEqual).Evaluate());
		}

		[Fact]
		public void StringOrderingComparesLengthAndEqualityComparesContent()
		{
			// Ordering compares lengths: "abc" is shorter than "abcd", while "b" and "a" have
			// equal length, so > is false and >= is true. Equality compares the characters.
			Assert.True(new Expression("abc", "abcd", Operators.Less).Evaluate());
			Assert.False(new Expression("b", "a", Operators.Greater).Evaluate());
			Assert.True(new Expression("b", "a", Operators.GreaterOrEqual).Evaluate());
			Assert.False(new Expression("abc", "abd", Operators.Equal).Evaluate());
			Assert.True(new Expression("abc", "abd", Operators.NotEqual).Evaluate());
		}

		[Fact]
		public void BoolsOnlyKnowEqualAndNotEqual()
		{
			Assert.True(new Expression("True", "True", Operators.Equal).Evaluate());
			Assert.True(new Expression("True", "False", Operators.NotEqual).Evaluate());
			// Greater on two bools yields false instead of throwing.
			Assert.False(new Expression("True", "False", Operators.Greater).Evaluate());
		}

		[Fact]
		public void EmptyRightOperandAgainstStringIsTheEmptyString()
		{
			// Compared with "" (length 0), not with the 0 that an empty operand stands for.
			Assert.False(new Expression("x", "", Operators.LessOrEqual).Evaluate());
			// "x" has length 1, more than the 0 of "".
			Assert.True(new Expression("x", "", Operators.Greater).Evaluate());
		}

		[Fact]
		public void EmptyLeftOperandAgainstStringIsTheEmptyString()
		{
			Assert.True(new Expression("", "abc", Operators.NotEqual).Evaluate());
			Assert.True(new Expression("", "abc", Operators.Less).Evaluate());
		}

		[Fact]
		public void TextAgainstNumberThrowsWithTheComparison()
		{
			// The exception's Expression text is left operand, operator sign, right operand: "2 =
			// abc".
			var ex = Assert.Throws<ExpressionEvaluationException>(
				() => new Expression("2", "abc", Operators.Equal).Evaluate());
			Assert.Equal("2 = abc", ex.Expression);
		}

		// ---- ExpressionCollection / IfCondition ----

		[Fact]
		public void ConcatenationsFoldLeftToRightWithoutPrecedence()
		{
			// The argument true is the starting value; each term joins it through its own
			// LogicalOperator, in list order.
			var terms = new ExpressionCollection(new[]
			{
				new Expression("1", "2", Operators.Equal, LogicalOperators.Or),
				new Expression("1", "2", Operators.Equal, LogicalOperators.And),
			});
			// (true || false) && false; with And before Or it would be true.
			Assert.False(terms.EvaluateExpressions(true));
		}

		[Fact]
		public void DecidedValueSkipsFailingTerm()
		{
			var terms = new ExpressionCollection(new[]
			{
				new Expression("2", "abc", Operators.Equal, LogicalOperators.Or),
			});
			// true Or anything is already true, so the failing comparison is never evaluated and
			// nothing throws.
			Assert.True(terms.EvaluateExpressions(true));
		}

		[Fact]
		public void FailingTermMakesTheFoldFalse()
		{
			var terms = new ExpressionCollection(new[]
			{
				new Expression("1", "1", Operators.Equal, LogicalOperators.Or),
				new Expression("2", "abc", Operators.Equal, LogicalOperators.And),
			});
			// true Or true gives true, then And with a failing comparison: the failure makes the
			// result false and is not thrown.
			Assert.False(terms.EvaluateExpressions(true));
		}

		[Fact]
		public void IfSeedsTheFoldWithItsMainExpression()
		{
			var cond = new IfCondition(Is(false), new ExpressionCollection(new[]
			{
				new Expression("1", "1", Operators.Equal, LogicalOperators.Or),
			}));
			// The main expression (false) seeds the fold, and Or with 1 = 1 makes it true.
			Assert.True(cond.Evaluate());
		}

		[Fact]
		public void IfWithFailingMainExpressionIsFalse()
		{
			var cond = new IfCondition(new Expression("2", "abc", Operators.Equal), new ExpressionCollection(new[]
			{
				new Expression("1", "1", Operators.Equal, LogicalOperators.Or),
			}));
			// A failing main expression makes the whole condition false, even though the term
			// after it would be true.
			Assert.False(cond.Evaluate());
		}

		// ---- HelperClass.getBitNumber (literal bit numbers of SetBit, ResetBit, ToggleBit) ----

		[Fact]
		public void LiteralBitNumberParses()
		{
			int bit;
			Assert.True(HelperClass.getBitNumber("7", out bit));
			Assert.Equal(7, bit);
		}

		[Theory]
		[InlineData("x")]
		[InlineData("")]
		public void BadBitNumberIsRefused(string parameter)
		{
			int bit;
			// Both non-numeric and empty text give false rather than throwing.
			Assert.False(HelperClass.getBitNumber(parameter, out bit));
		}

		// ---- HelperClass.ConvertValue ----

		[Fact]
		public void LargeUnsignedValueConvertsExactly()
		{
			object value;
			Assert.True(HelperClass.ConvertValue("16777217", out value, MelveLor.DataAccess.DataTypes.VT_UI4));
			// The value must come back as a boxed uint equal to the input, since Assert.Equal also
			// checks the type.
			Assert.Equal(16777217u, value);
		}

		// ---- Decrement ----

		[Fact]
		public void DecrementByAFractionalVariableUnderACommaCulture()
		{
			// 2.5 read as "2,5" under de-DE must not become 25
			F.Run(() => { new SetVariable("PLC.Level", "10").Execute(); new SetVariable("PLC.Speed", "2.5").Execute(); });
			// Starting values: PLC.Level 10 and PLC.Speed 2.5; the "@" operand passes the
			// variable's value as the step, so 10 − 2.5 = 7.5, not 10 − 25.
			F.Run(() =>
			{
				CultureInfo culture = Thread.CurrentThread.CurrentCulture;
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				try
				{
					new Decrement("PLC.Level", "@PLC.Speed", false).Execute();
				}
				finally
				{
					// Restored in finally so later work on this thread does not run under de-DE.
					Thread.CurrentThread.CurrentCulture = culture;
				}
			});
			Assert.Equal(7.5, System.Convert.ToDouble(F.Run(() => AppService.VWGet("PLC.Level", true))));
		}
	}
}
