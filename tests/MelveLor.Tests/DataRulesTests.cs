/*
 * Checks the data access rules directly on the classes, without a runtime. It covers OPCClient's
 * conversion of dates and values to and from the native form of the OPC calls, the split of the
 * quality word, and what DataItem makes of a project item's attributes. Most item tests build
 * their item through ReadInternalItem, which parses one Item element into a new DataItem, so each
 * test sees only the attributes its XML gives. The structure tests build or register StructDef
 * objects from XML before the item that uses them, and the change source test calls the translator
 * on its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.PInvokeOPCClient;
using Next_Generation_Driver;
using Xunit;
using ItemQuality = MelveLor.DataAccess.OPCQuality;
using ItemDataQualities = MelveLor.DataAccess.DataQualities;

namespace MelveLor.Tests
{
	/// <summary>
	/// Rules of the data access part: the value conversions of the OPC client, the quality word,
	/// the item attributes of the project file, item tracking and the change sources.
	/// </summary>
	[Collection(RulesCollection.Name)]
	public class DataRulesTests
	{
		[Fact]
		public void OleDatesRoundTripAndTheCheckedReadRefusesInvalidOnes()
		{
			// A date with whole seconds must come back as the same DateTime after going to the
			// double form and back.
			DateTime dt = new DateTime(2024, 3, 5, 13, 30, 15);
			Assert.Equal(dt, OPCClient.DoubleToDateTime(OPCClient.DateTimeToDouble(dt)));
			// The checked read turns 0, NaN and a day count far outside the OLE date range into
			// DateTime.MinValue instead of failing, while the plain read of the same 1e12 throws
			// ArgumentException.
			Assert.Equal(DateTime.MinValue, OPCClient.CheckedDoubleToDateTime(0));
			Assert.Equal(DateTime.MinValue, OPCClient.CheckedDoubleToDateTime(double.NaN));
			Assert.Equal(DateTime.MinValue, OPCClient.CheckedDoubleToDateTime(1e12));
			Assert.Throws<ArgumentException>(() => OPCClient.DoubleToDateTime(1e12));
		}

		/// <summary>
		/// Pairs of a written value and what reading its native form gives back. Each keeps both
		/// value and type, except the long, which comes back as a double with the same value.
		/// </summary>
		public static IEnumerable<object[]> NativeValues()
		{
			yield return new object[] { (short)-5, (short)-5 };
			yield return new object[] { uint.MaxValue, uint.MaxValue };
			yield return new object[] { 2.5f, 2.5f };
			yield return new object[] { 5000000000L, 5000000000.0 };
			yield return new object[] { true, true };
			yield return new object[] { new DateTime(2024, 3, 5, 13, 30, 15), new DateTime(2024, 3, 5, 13, 30, 15) };
			yield return new object[] { "Motor 1", "Motor 1" };
			yield return new object[] { new int[] { 1, -2, 3 }, new int[] { 1, -2, 3 } };
			yield return new object[] { new bool[] { true, false }, new bool[] { true, false } };
			yield return new object[] { new string[] { "a", "", "cd" }, new string[] { "a", "", "cd" } };
		}

		[Theory]
		[MemberData(nameof(NativeValues))]
		public void ValuesSurviveTheNativeFormOfTheOpcCalls(object written, object expected)
		{
			// These receive the native form the OPC calls take: a variant type code, an integer, a
			// double, a string, an array pointer and an element count.
			int nVt, nInt, nCount;
			double dbl;
			string str;
			IntPtr arr;
			Assert.True(OPCClient.ObjectToNative(written, out nVt, out nInt, out dbl, out str, out arr, out nCount));

			// A string travels back as the block ReadItem hands out; NativeToObject frees it.
			IntPtr pStr = str == null ? IntPtr.Zero : Marshal.StringToCoTaskMemUni(str);
			object read;
			Assert.True(OPCClient.NativeToObject(out read, nVt, nInt, dbl, pStr, arr, nCount));
			// The type is compared too, so the long case also checks that the read gives a double
			// and not a long.
			Assert.Equal(expected, read);
			Assert.Equal(expected.GetType(), read.GetType());
		}

		[Fact]
		public void ValuesWithoutOpcTypeHaveNoNativeForm()
		{
			int nVt, nInt, nCount;
			double dbl;
			string str;
			IntPtr arr;
			// An object array has no OPC type, so the conversion reports false, sets the type code
			// to VT_EMPTY and leaves the array pointer zero.
			Assert.False(OPCClient.ObjectToNative(new object[] { 1 }, out nVt, out nInt, out dbl, out str, out arr, out nCount));
			Assert.Equal((int)OPCDataTypes.VT_EMPTY, nVt);
			Assert.Equal(IntPtr.Zero, arr);

			object read;
			// Reading back works only for types it handles; VT_STRUCT gives false and a null
			// value.
			Assert.False(OPCClient.NativeToObject(out read, (int)OPCDataTypes.VT_STRUCT, 0, 0, IntPtr.Zero, IntPtr.Zero, 0));
			Assert.Null(read);
		}

		[Fact]
		public void QualityWordSplitsIntoLimitDataAndMain()
		{
			// 0x56 is binary 01010110. Split along the OPC quality layout, the lowest two bits
			// give the limit, the next four the data quality and the top two the main quality.
			// Value hands back the whole word unchanged.
			var quality = new ItemQuality(0x56);
			Assert.Equal(MelveLor.DataAccess.LimitQualities.High, quality.Limit);
			Assert.Equal(ItemDataQualities.EguExceeded, quality.Data);
			Assert.Equal(MainQualities.Uncertain, quality.Main);
			Assert.Equal(0x56, quality.Value);
		}

		[Theory]
		[InlineData("Acc='1xR'", (int)(OPCAccessRight.ReadOnce | OPCAccessRight.Write))]
		[InlineData("Acc='W'", (int)OPCAccessRight.Write)]
		[InlineData("", (int)OPCAccessRight.Both)]
		public void ItemAccessComesFromTheAccAttribute(string acc, int expected)
		{
			// The Acc text is placed inside the element, so the empty case reads an item with no
			// Acc attribute, which gets Both. The expected right travels as an int and is cast
			// back to OPCAccessRight.
			DataItem item = ReadInternalItem("<Item Name='RulesAcc' Type='VT_I2' " + acc + " />");
			Assert.Equal((OPCAccessRight)expected, item.Access);
		}

		[Fact]
		public void InternalItemWithoutLimitsTakesTheRangeOfItsTypeAndGoodQuality()
		{
			// A Min equal to Max counts as no limits, so a VT_I2 item takes short's full range.
			// The distinct -10 and 10 below are kept as given.
			DataItem item = ReadInternalItem("<Item Name='RulesRange' Type='VT_I2' Min='5' Max='5' />");
			Assert.Equal(short.MaxValue, item.MaxValue);
			Assert.Equal(short.MinValue, item.MinValue);
			Assert.Equal(ItemDataQualities.Good, item.Quality.Data);

			item = ReadInternalItem("<Item Name='RulesLimits' Type='VT_I2' Min='-10' Max='10' />");
			Assert.Equal(10.0, item.MaxValue);
			Assert.Equal(-10.0, item.MinValue);
		}

		[Fact]
		public void BadQualityBringsTheDefaultOnlyWhereTheDefaultModeAsksForIt()
		{
			// plain has a Def but no DefMode, while onFailure has both. Each first gets 5 with
			// quality 192, then 5 again with CommFailure as its data quality. Only onFailure turns
			// the second change into its default 7; plain keeps 5.
			DataItem plain = ReadInternalItem("<Item Name='RulesNoDefault' Type='VT_I2' Def='7' />");
			DataItem onFailure = ReadInternalItem("<Item Name='RulesFailureDefault' Type='VT_I2' DefMode='6' Def='7' />");
			foreach (DataItem item in new[] { plain, onFailure })
			{
				Assert.True(item.DataChanged(null, (short)5, DateTime.Now, new ItemQuality(192), false));
				Assert.True(item.DataChanged(null, (short)5, DateTime.Now, new ItemQuality((int)ItemDataQualities.CommFailure), false));
			}
			Assert.Equal((short)5, plain.Value);
			Assert.Equal((short)7, onFailure.Value);
		}

		[Fact]
		public void ScalarItemKeepsItsTrackTypeInItsOnlySlot()
		{
			// A scalar has a single track slot. SetTrackType accepts index 7 as well, and "CR"
			// gives Change and Read, which read back the same at -1 and at 0.
			DataItem item = new DataItem("RulesTrack", OPCDataTypes.VT_I2, OPCAccessRight.Both);
			Assert.Equal(TrackType.None, item.GetTrackType(-1));
			Assert.True(item.SetTrackType("CR", 7));
			Assert.Equal(TrackType.Read | TrackType.Change, item.GetTrackType(-1));
			Assert.Equal(TrackType.Read | TrackType.Change, item.GetTrackType(0));
		}

		[Fact]
		public void ArrayItemTracksEachElementAndRefusesIndexesBeyondIt()
		{
			// With ArraySize 3 the indexes run from 0 to 2. Index 3 is refused, -1 sets Write on
			// every element, and then index 1 alone becomes Read. An index past the end reads
			// None.
			DataItem item = new DataItem("RulesTrackArray", OPCDataTypes.VT_I2, OPCAccessRight.Both);
			item.ArraySize = 3;
			Assert.False(item.SetTrackType("W", 3));
			Assert.True(item.SetTrackType("W", -1));
			Assert.True(item.SetTrackType("R", 1));
			Assert.Equal(TrackType.Write, item.GetTrackType(0));
			Assert.Equal(TrackType.Read, item.GetTrackType(1));
			Assert.Equal(TrackType.Write, item.GetTrackType(2));
			Assert.Equal(TrackType.None, item.GetTrackType(3));
		}

		/// <summary>The project file is read without whitespace nodes, as here.</summary>
		[Fact]
		public void StructureDefinitionKeepsEachOfItsMembers()
		{
			StructDef def;
			using (var reader = RulesXml.At("<Struct Name='RulesStruct'><Member Name='Speed' Type='VT_R4' OrderNum='1' /><Member Name='Count' Type='VT_I4' OrderNum='2' /></Struct>"))
				def = new StructDef(reader);
			// Members keep the order of their elements in the XML.
			Assert.Equal(new[] { "Speed", "Count" }, Array.ConvertAll(def.Members, m => m.Name));
		}

		/// <summary>
		/// The flat form of a structure's value, which the driver gets, holds one value per member
		/// that is no structure, in the order of the flat member list.
		/// </summary>
		[Fact]
		public void StructureWithASubStructureFlattensToTheValuesOfItsPlainMembers()
		{
			// The inner structure is added to DAC.SysConti so that the outer's Inner member, which
			// names it by Struct, can be resolved when the item's structure is built.
			using (var reader = RulesXml.At("<Struct Name='RulesInner'><Member Name='X' Type='VT_I4' OrderNum='1' /><Member Name='Y' Type='VT_I4' OrderNum='2' /></Struct>"))
				DAC.SysConti.AddStructure("RulesInner", new StructDef(reader));
			StructDef outer;
			using (var reader = RulesXml.At("<Struct Name='RulesOuter'><Member Name='A' Type='VT_I4' OrderNum='1' /><Member Name='Inner' Struct='RulesInner' OrderNum='2' /></Struct>"))
				outer = new StructDef(reader);
			DataItem item = ReadInternalItem("<Item Name='RulesFlat' Type='Struct' Struct='RulesOuter' />");
			// as the data access manager and the channel set the structure up
			item.StructMemberCount = item.CreateItemStructure(outer, 0, 0);
			item.CreateInitItem(null, false);
			// Worked through: A takes 1, the sub structure's X and Y take 2 and 3, so {1, {2, 3}}
			// becomes {1, 2, 3}. The member Inner itself gets no slot.
			Assert.Equal(new object[] { 1, 2, 3 }, item.HierarchicalValueToFlat(new object[] { 1, new object[] { 2, 3 } }));
		}

		/// <summary>A digital control that edits a copy of the word reads and sets its bits so.</summary>
		[Fact]
		public void BitsOfAnEditedWordKeepTheRangeOfItsType()
		{
			// -5 is ...11111011 in two's complement. Setting bit 2 gives all ones, that is -1,
			// which stays a negative value in a VT_I2 word.
			long word = -5;
			Assert.True(new DataItem("RulesI2", OPCDataTypes.VT_I2, OPCAccessRight.Both).SetBitStateExternal(2, true, ref word));
			Assert.Equal(-1L, word);
			word = 0;
			// For VT_UI2, bit 15 makes the word 32768 and not the negative value a signed short
			// would hold.
			Assert.True(new DataItem("RulesUI2", OPCDataTypes.VT_UI2, OPCAccessRight.Both).SetBitStateExternal(15, true, ref word));
			Assert.Equal(32768L, word);
			bool bState;
			// Bit 31 of an unsigned 32-bit word is read from a long that holds 0x80000000.
			Assert.True(new DataItem("RulesUI4", OPCDataTypes.VT_UI4, OPCAccessRight.Both).GetBitStateExternal(31, out bState, 0x80000000L));
			Assert.True(bState);
		}

		[Fact]
		public void OnlyStopEditDependsOnTheRecipeMode()
		{
			// Recipe mode changes only StopEdit, which becomes Recipe; None gives Process even
			// with recipe mode set.
			Assert.Equal(ChangedBy.StopEdit, ChangeSourceTranslator.Translate(ChangeSources.StopEdit, false));
			Assert.Equal(ChangedBy.Recipe, ChangeSourceTranslator.Translate(ChangeSources.StopEdit, true));
			Assert.Equal(ChangedBy.Process, ChangeSourceTranslator.Translate(ChangeSources.None, true));
		}

		/// <summary>
		/// Reads an item of the internal channel as the project reader does (its group is one of
		/// its own, so no group of a running project changes).
		/// </summary>
		private static DataItem ReadInternalItem(string xml)
		{
			// The Replace puts Group='RulesTests' before every "/>", so callers pass one
			// self-closing Item element. The channel argument is null, and reading the attributes
			// must report success.
			DataItem item = new DataItem();
			using (var reader = RulesXml.At(xml.Replace("/>", " Group='RulesTests' />")))
				Assert.True(item.ReadItemAttributes(reader, null));
			return item;
		}
	}
}
