using System.Linq;
using Xunit;

namespace Politics.Tests
{
	// The helper rules the game's jobs rest on: random ranges, Linear, Switch, Sequence and ToColor.
	public class HelperRulesTests
	{
		[Fact]
		public void RandomRangesIncludeBothEnds()
		{
			_Random.Value = new System.Random(4);
			Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 1000).Select(x => _Random.Range(1, 3)).Distinct().OrderBy(x => x));
			Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 1000).Select(x => _Random.Range(2, 0)).Distinct().OrderBy(x => x));
			Assert.Equal(4, _Random.Range(4, 4));
			Assert.All(Enumerable.Range(0, 1000).Select(x => _Random.Range(0.2f, 0.5f)), f => Assert.InRange(f, 0.2f, 0.5f));
			Assert.False(_Random.Probability(0f));
			Assert.True(_Random.Probability(1f));
		}

		[Fact]
		public void LinearMapsAndClampsOnlyWhenAsked()
		{
			Assert.Equal(0.775f, _Math.Linear(60, 30, 90, 0.7f, 0.85f), 4);
			Assert.Equal(1.5f, _Math.Linear(52.5f, 5, 100, 2, 1, false), 4);
			Assert.Equal(0.75f, _Math.Linear(0, 20, 60, 1, 1.5f), 4);
			Assert.Equal(1f, _Math.Linear(0, 20, 60, 1, 1.5f, true), 4);
			Assert.Equal(1.5f, _Math.Linear(90, 20, 60, 1, 1.5f, true), 4);
		}

		[Fact]
		public void SwitchCountsTheThresholdsReached()
		{
			Assert.Equal(0, _Math.Switch(-7, -6, -4, -2, 0, 2, 4));
			Assert.Equal(3, _Math.Switch(-1, -6, -4, -2, 0, 2, 4));
			Assert.Equal(4, _Math.Switch(0, -6, -4, -2, 0, 2, 4));
			Assert.Equal(6, _Math.Switch(5, -6, -4, -2, 0, 2, 4));
			Assert.Equal(3, _Math.Switch(60, new float[] { 20, 40, 60, 80 }));
		}

		[Fact]
		public void SequencePicksAnIndexByWeight()
		{
			_Random.Value = new System.Random(7);
			Assert.Equal(1, _Random.Sequence(0f, 1f, 0f));
			int[] levels = Enumerable.Range(0, 20000).Select(x => _Random.Sequence(0.5f, 0.4f, 0.3f, 0.2f, 0.1f, 0.05f)).ToArray();
			Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, levels.Distinct().OrderBy(x => x));
			Assert.InRange(levels.Count(x => x == 0) / 20000f, 0.30f, 0.35f);
			Assert.InRange(levels.Count(x => x == 5) / 20000f, 0.02f, 0.045f);
		}

		[Fact]
		public void ToColorReadsHexWithAndWithoutAlpha()
		{
			UnityEngine.Color c = Dorranix._Color.ToColor("FF4949FF");
			Assert.Equal(new[] { 1f, 73 / 255f, 73 / 255f, 1f }, new[] { c.r, c.g, c.b, c.a });
			c = Dorranix._Color.ToColor("E5E5E580");
			Assert.Equal(new[] { 229 / 255f, 229 / 255f, 229 / 255f, 128 / 255f }, new[] { c.r, c.g, c.b, c.a });
			c = Dorranix._Color.ToColor("00FF00");
			Assert.Equal(new[] { 0f, 1f, 0f, 1f }, new[] { c.r, c.g, c.b, c.a });
		}
	}
}
