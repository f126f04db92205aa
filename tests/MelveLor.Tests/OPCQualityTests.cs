/*
 * Checks that one OPC quality word splits into its limit, data and state parts and still gives
 * back the whole word.
 */
using Next_Generation_Driver;
using Xunit;

namespace MelveLor.Tests
{
	public class OPCQualityTests
	{
		[Fact]
		public void QualityWordSplitsIntoLimitDataAndState()
		{
			var quality = new OPCQuality(0xD9);
			Assert.Equal(LimitQualities.Low, quality.Limit);
			Assert.Equal(DataQualities.LocalOverride, quality.Data);
			Assert.Equal(QualityState.Good, quality.State);
			Assert.Equal((ushort)0xD9, quality.Value);
		}
	}
}
