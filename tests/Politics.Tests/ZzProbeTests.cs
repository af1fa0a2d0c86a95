using System;
using Xunit;
using Xunit.Abstractions;
namespace Politics.Tests
{
	public class ZzProbeTests
	{
		readonly ITestOutputHelper o;
		public ZzProbeTests(ITestOutputHelper o) { this.o = o; }
		[Fact]
		public void Probe()
		{
			TestGame.NewStandardGame();
			TestGame.Press("UIGame.Pause");
			TestGame.Press("UIPause.DebugStart");
			TestGame.Press("UIPause.Resume");
			o.WriteLine(Lib.UI.Debug.Text.text);
			o.WriteLine(string.Join("\n", Player.Buttons()));
			o.WriteLine(Lib.UI.Debug.transform.parent.name);
		}
	}
}
