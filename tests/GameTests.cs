using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's levels as a player does: typed clicks, keys and waits.
public class GameTests {
	readonly StringWriter said = new StringWriter();
	readonly string prefs = Path.GetTempFileName();
	string[] screen;

	public GameTests() {
		Console.SetOut(said);
		HttpClient.DefaultProxy = new WebProxy();
		Game.Start(prefs);
	}

	string[] Do(params string[] commands) {
		foreach (var command in commands) screen = Game.Do(command).Split('\n').Select(l => l.Trim()).ToArray();
		return screen;
	}

	string Hud() => string.Join(" ", screen.Where(l => l.Contains(": ")).Take(4));

	void ToRace(string car, string race) {
		Do("click career", "wait 0.1", "click " + car, "click next", "click " + race, "click race", "wait 9.6");
	}

	// Drives to the finish, shifting up at each SHIFT NOW or never; answers the results screen.
	string[] Race(bool shift) {
		while (Application.loadedLevel == 3) Do(shift && screen.Contains("SHIFT NOW") ? "click shiftUp" : "wait 0.02");
		return Do("wait 0.02");
	}

	[Fact]
	public void TitleCareerShowsLoadingAndOpensShowroom() {
		Assert.Equal(new[] { "level 0", "[close]", "title", "[career]" }, Do("wait 0.1"));
		Assert.Contains("load", Do("click career"));
		Assert.Contains("[Nexion]", Do("wait 0.1"));
	}

	[Fact]
	public void ResetShowsOnlyWithSavedProgressAndDeletesIt() {
		Assert.DoesNotContain("[reset]", Do("click career", "wait 0.1"));
		Game.Start(prefs);
		Do("wait 0.1", "click reset");
		Assert.Empty(File.ReadAllLines(prefs));
		Game.Start(prefs);
		Assert.DoesNotContain("[reset]", Do("wait 0.1"));
	}

	[Fact]
	public void NewPlayerGetsProfileAndReturningPlayerKeepsIt() {
		Do("click career", "wait 0.1");
		Assert.Equal("cash: 10000 xp: 0 car: N/A score: 10000", Hud());
		Do("click Bewner");
		Game.Start(prefs);
		Do("click career", "wait 0.1");
		Assert.Equal("cash: 10000 xp: 0 car: Bewner score: 10000", Hud());
	}

	[Fact]
	public void ShowroomCarIsSavedShownAndRaced() {
		ToRace("Nexion", "dk");
		Do("wait 1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Contains("car: Nexion", Hud());
		Assert.Contains("sound: Nexion", said.ToString());
		Assert.InRange(GameObject.Find("Nexion").transform.position.z, 30, 43);
		Assert.Equal(60, GameObject.Find("Bewner").transform.position.z);
	}

	[Fact]
	public void RaceSelectionShowsTheRaceAndRefusesWithoutCar() {
		Assert.Contains("carbon -5,-152 810x282", Do("click career", "wait 0.1", "click next", "wait 0.1"));
		Assert.Contains("Boardwalk Ave. Race", Do("click ks"));
		Assert.Contains("nocar", Do("click race", "wait 1.9"));
		Assert.DoesNotContain("nocar", Do("wait 0.2"));
		Assert.DoesNotContain("vibrate", said.ToString());
		Do("click showroom", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("load", Do("click Fiorria", "click next", "click dm", "click race"));
		Assert.Contains("vibrate", said.ToString());
		Do("wait 9.3");
		Assert.Equal(2, Application.loadedLevel);
		Do("wait 0.3");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void CarDrivesWithSpeedometerNeedleAndHints() {
		ToRace("Lorgwinn", "ks");
		var hints = Enumerable.Range(0, 150).SelectMany(i => Do("wait 0.02")).ToList();
		Assert.Contains("GET READY", hints);
		Assert.Contains("SHIFT NOW", hints);
		Assert.Equal(8, carGo.sped);
		Assert.Contains("40", screen);
		Assert.Contains(screen, l => l.StartsWith("icon turned 122.7"));
		var car = GameObject.Find("Lorgwinn");
		Assert.InRange(car.transform.position.z, 20, 30);
		Assert.Equal(0, car.transform.position.x, 3);
		Assert.Equal(8.1f / 1.1f / 6.5f, car.audio.pitch, 4);
		Assert.NotEqual(0, GameObject.Find("roataSpateLap3").transform.forward.x);
		Assert.InRange(GameObject.Find("Main Camera").transform.position.x - car.transform.position.x, 24, 25);
	}

	[Fact]
	public void GearsShiftByButtonsAndKeyboard() {
		ToRace("DeKram", "ks");
		said.GetStringBuilder().Clear();
		Assert.Contains("6", Do("click shiftUp", "click shiftUp", "click shiftUp", "click shiftUp", "click shiftUp", "click shiftUp"));
		Assert.Equal(5, said.ToString().Split("vibrate").Length - 1);
		Assert.Contains("1", Do("click shiftDown", "click shiftDown", "click shiftDown", "click shiftDown", "click shiftDown", "click shiftDown"));
		Assert.Contains("3", Do("wait 2", "key space", "key space", "wait 8"));
		Assert.True(carGo.sped > 16);
		Assert.Contains("2", Do("key b"));
	}

	[Fact]
	public void FirstCarOverTheLineDecidesTheOutcome() {
		ToRace("Sewrool", "ks");
		Assert.Contains("rezultat: lost", Race(false));
		Game.Start(prefs);
		ToRace("Sewrool", "ks");
		Assert.Contains("rezultat: win", Race(true));
		Assert.Equal(new[] { "level 5", "[close]" }, Do("click done", "wait 0.1"));
	}

	[Fact]
	public void RewardsFollowRaceAndOutcomeOncePerRace() {
		foreach (var (race, win, cash, xp) in new[] { ("ks", true, 1500, 5), ("dk", true, 2000, 10), ("dm", true, 5000, 15), ("ks", false, 25, 2), ("dk", false, 50, 3), ("dm", false, 75, 4) }) {
			File.Delete(prefs);
			Game.Start(prefs);
			ToRace("Nexion", race);
			Race(win);
			Do("wait 1");
			Assert.Equal(4, Application.loadedLevel);
			Game.Start(prefs);
			Do("click career", "wait 0.1");
			Assert.Equal($"cash: {10000 + cash} xp: {xp} car: Nexion score: {10000 + cash}", Hud());
		}
	}

	[Fact]
	public void ExitDialogOpensClosesAndQuits() {
		Assert.Equal(new[] { "level 0", "[yes]", "[no]", "title", "[career]" }, Do("click close"));
		Assert.Contains("[close]", Do("click no"));
		Assert.Contains("[yes]", Do("key escape"));
		Do("click yes");
		Assert.True(Engine.quit);
	}

	// Starts the ad service stand-in with this ad line, and the game through it; answers the open exit dialog.
	string[] Ad(string line) {
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		new Thread(() => AdService.Serve(listener, line)) { IsBackground = true }.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Game.Start(prefs);
		var exit = GameObject.Find("Exit").GetComponent<Exit>();
		for (int i = 0; i < 500 && exit.showLink == null; i++) {
			Do("wait 0.02");
			Thread.Sleep(10);
		}
		return Do("key escape");
	}

	[Fact]
	public void ExitAdShowsAndOpensOnlyWebLinks() {
		Assert.Contains("backg", Ad("http://ads.test/ad.png|http://ads.test/game|1"));
		Do("click http://ads.test/ad.png");
		Assert.Contains("open http://ads.test/game", said.ToString());
		Assert.Equal(new[] { "level 0", "[yes]", "[no]", "title", "[career]" }, Ad("http://ads.test/ad.png|http://ads.test/game|0"));
		Assert.Contains("[http://ads.test/ad.png]", Ad("http://ads.test/ad.png|ftp://ads.test/game|1"));
		Do("click http://ads.test/ad.png");
		Assert.DoesNotContain("open ftp", said.ToString());
	}

	[Fact]
	public void MusicFollowsCameraParksInRaceAndCountsOnLevelSix() {
		var music = GameObject.Find("Music").GetComponent<Music>();
		Do("wait 0.1");
		Assert.Equal(-10, music.transform.position.z);
		ToRace("Bewner", "ks");
		Assert.Equal(5000, music.transform.position.z);
		Application.LoadLevel(6);
		Do("wait 1");
		Assert.Equal(1, music.timp, 1);
	}

	[Fact]
	public void GaugesAreSizedFromTheScreen() {
		ToRace("Fiorria", "ks");
		Assert.Equal(new[] { "isRpm 280,-24 240x240", "isLRpm 160,-96 240x240", "isRRpm 400,-96 240x240", "isDShift 40,-72 160x240" }, screen.Where(l => l.StartsWith("is")));
	}
}
