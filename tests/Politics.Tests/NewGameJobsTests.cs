using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace Politics.Tests
{
	public class NewGameJobsTests
	{
		readonly ITestOutputHelper output;
		public NewGameJobsTests(ITestOutputHelper output) { this.output = output; }
		void P(string s) { TestGame.Press(s); output.WriteLine("### " + s); output.WriteLine(Player.Screen()); }

		[Fact]
		public void Explore()
		{
			TestGame.Start();
			P("UIMain.Newgame");
			P("UINewgame.StandardGame");
			P("UIStandard.ButtonParties");
			P("Party(Clone)[0]:UIPartiesElement.Button");
			output.WriteLine(Settings.Data.Standard.PartyID.ToString());
			P("UIStandard.ButtonCountries");
			P("Country(Clone)[1]:UICountriesElement.Button");
			output.WriteLine(Settings.Data.Standard.CountryID+" "+Settings.Data.Standard.PartyID.ToString());
			P("UIStandard.ButtonParties");
			P("UIParties.Add");
			P("Party(Clone)[4]:UIPartiesElement.Edit");
			P("Ideology(Clone)[0]:UIIdeology.Plus");
			P("UICustomParty.InputName = My Party");
			P("UICustomParty.Ok");
			P("Party(Clone)[4]:UIPartiesElement.Button");
			P("UIStandard.Back");
			P("UINewgame.AdvancedGame");
			P("UIAdvanced.ButtonMissions");
		}
	}
}
