/*
 * Runs the whole program once and checks its exit code, final scene, chosen aircraft and error
 * log.
 */
using UnityEngine;
using Xunit;

public class ExampleTests : Play
{
	[Fact]
	public void TheExampleFinishesTheMissionAndReachesTheCredits()
	{
		Assert.Equal(0, Program.Main());
		Assert.Equal("Menu Credits", Application.loadedLevelName);
		Assert.Equal(1, AircraftSetting.currentAircraft);
		Assert.Empty(Host.Errors);
	}
}
