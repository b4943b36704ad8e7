using System;
using System.Collections.Generic;
using System.IO;
using Gameplay;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestRuns
{
	// The game seeds Random from the clock; tests seed it themselves so every run plays alike.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void FixSeed() { Program.Seed = 0; }
}

public class BootTests
{
	[Fact]
	public void BootShowsTheMainMenuAndASecondStartReadsTheSave()
	{
		string dataPath = Path.Combine(Path.GetTempPath(), "boot-" + Guid.NewGuid().ToString("N"));
		List<string> screen = new List<string>();
		Engine.Output = screen.Add;

		new Program(dataPath).Boot();

		Assert.Equal(StringTable.Get(352), Application.loadedLevelName);
		Assert.Contains("scene " + StringTable.Get(352), screen);
		// The "press any key" label, localized through a language table that does not ship.
		Assert.Contains("text " + StringTable.Get(2223) + ": " + StringTable.Get(17412), screen);
		string save = Path.Combine(dataPath, StringTable.Get(17423));
		Assert.True(File.Exists(save));
		DateTime written = File.GetLastWriteTimeUtc(save);
		DateTime startDate = PlayerController.Instance.StartDate;

		new Program(dataPath).Boot();

		Assert.Equal(startDate, PlayerController.Instance.StartDate);
		Assert.Equal(written, File.GetLastWriteTimeUtc(save));
	}
}
