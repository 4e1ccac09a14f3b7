using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing a player does, played as a player types it.</summary>
public class GameTests : Play {
	[Fact]
	public void startShowsHomeInTheStoredLanguageWithABanner () {
		string home = Player.screen ();
		Assert.StartsWith ("home\n", home);
		Assert.Contains ("easyLabel: Easy\n", home);
		Assert.Contains ("extremeLabel: Extreme\n", home);
		Assert.Contains ("howToPlayeLabel: How to play\n", home);
		Assert.Contains ("btnCountry: [imageUs]\n", home);
		Assert.Contains ("[ad] banner (Top) shown", output.ToString ());
		play ("Escape");
		Assert.True (Application.isQuitting);
	}

	[Fact]
	public void aChosenLanguageRelabelsHomeAndIsKept () {
		Assert.Contains ("contentPanel: shown", play ("ToggleMenu"));
		string home = play ("btn_de");
		Assert.Contains ("easyLabel: Leicht\n", home);
		Assert.Contains ("btnCountry: [imageDe]\n", home);
		Assert.Contains ("contentPanel: hidden", home);
		Player.start ();
		Assert.Contains ("challengingLabel: Herausfordernd\n", Player.screen ());
		Assert.Contains ("btnCountry: [imageDe]\n", Player.screen ());
		Assert.Contains ("popupMessage: Dieses Spielfeld neu starten?", play ("MediumClick", "1"));
	}

	[Fact]
	public void aDifficultyOpensItsLevels () {
		string levels = play ("HardClick");
		Assert.StartsWith ("levels\n", levels);
		Assert.Contains ("textTitle: Hard\n", levels);
	}

	[Fact]
	public void levelsPageThroughTwentyBoardsAndGoHome () {
		string levels = play ("EasyClick");
		Assert.Contains ("[ad] banner (Top) taken down", output.ToString ());
		Assert.Contains ("\n1: 1\n", levels);
		Assert.Contains ("\n20: 20", levels);
		Assert.DoesNotContain ("21: 21", levels);
		Assert.DoesNotContain ("previousButton", levels);
		levels = play ("nextClicked", "nextClicked", "nextClicked");
		Assert.Contains ("\n61: 61\n", levels);
		Assert.Contains ("\n80: 80", levels);
		Assert.DoesNotContain ("nextButton", levels);
		Assert.Contains ("previousButton", levels);
		levels = play ("previousClicked");
		Assert.Contains ("\n41: 41\n", levels);
		Assert.Contains ("nextButton", levels);
		Assert.StartsWith ("home\n", play ("backClick"));
		Assert.StartsWith ("home\n", play ("ChallengingClick", "Escape"));
	}

	[Fact]
	public void aBoardOpensAsItWasLeft () {
		string board = play ("EasyClick", "1");
		Assert.StartsWith ("board\n", board);
		Assert.Contains ("labelText: Easy 1\n", board);
		Assert.Contains ("\n0: " + matrix (1)[1] + " [whiteImage]\n", board);
		Assert.Contains ("\n80: " + matrix (1)[161] + " [whiteImage]", board);
		Assert.Contains ("1: 1 Unsolved\n", play ("0", "backClick"));
		double saved = (double)game ("time_elapsed", 1);
		board = play ("1");
		Assert.Contains ("\n0: " + matrix (1)[1] + " [brownImage]\n", board);
		Assert.True (seconds (board) >= (int)saved && saved >= 1);
	}

	[Fact]
	public void aTapCyclesACellAndSavesTheBoardAndTime () {
		play ("EasyClick", "1");
		Assert.Contains ("\n4: " + matrix (1)[9] + " [brownImage]\n", play ("4"));
		Assert.Equal ('b', ((string)game ("game_saved", 1))[8]);
		double first = (double)game ("time_elapsed", 1);
		Assert.Contains ("\n4: " + matrix (1)[9] + " [yellowImage]\n", play ("4"));
		Assert.Equal ('y', ((string)game ("game_saved", 1))[8]);
		Assert.Contains ("\n4: " + matrix (1)[9] + " [whiteImage]\n", play ("4"));
		Assert.Equal ('w', ((string)game ("game_saved", 1))[8]);
		Assert.True ((double)game ("time_elapsed", 1) > first);
	}

	[Fact]
	public void aSolvedBoardShowsTheWinAndStoresTheBestTime () {
		// A decimal comma in the locale does not break the saved times.
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
		play ("EasyClick", "nextClicked", "25");
		// A yellow mark counts as white.
		int white = matrix (25).IndexOf ('w') / 2;
		play (white.ToString (), white.ToString ());
		string board = solve (25);
		Assert.Contains ("popupWinMsg: shown\n", board);
		Assert.Matches ("winText: Congratulations! You solved it in 00:00:\\d\\d\n", board);
		int shaded = matrix (25).IndexOf ('b') / 2;
		Assert.Contains ("\n" + shaded + ": " + matrix (25)[2 * shaded + 1] + " [brownImageFull]\n", board);
		double best = (double)game ("time_completed", 25);
		Assert.True (best > 0);
		Assert.Equal (1L, game ("finished", 25));
		string again = play (shaded.ToString ());
		Assert.Contains ("\n" + shaded + ": " + matrix (25)[2 * shaded + 1] + " [brownImageFull]\n", again);
		Assert.Contains (board.Substring (board.IndexOf ("winText")).Split ('\n')[0], again);
		Assert.Equal (best, (double)game ("time_completed", 25));
		string levels = play ("transitionToLevelsAfterGameCompleted");
		Assert.Contains ("[ad] interstitial shown", output.ToString ());
		Assert.Matches ("\n25: 25 00:00:\\d\\d \\[solved\\]\n", levels);
		Assert.Contains ("\n21: 21", levels);
	}

	[Fact]
	public void restartClearsTheCellsAndKeepsTheClock () {
		play ("EasyClick", "1", "0", "1");
		Assert.Contains ("popupRestart: shown", play ("restartClick"));
		Assert.Contains ("popupRestart: hidden", play ("restartClick"));
		play ("restartClick");
		Assert.Contains ("popupRestart: hidden", play ("popupCancelClick"));
		int before = seconds (play ("restartClick"));
		string board = play ("popupOkClick");
		Assert.Contains ("\n0: " + matrix (1)[1] + " [whiteImage]\n", board);
		Assert.Contains ("\n1: " + matrix (1)[3] + " [whiteImage]\n", board);
		Assert.Contains ("popupRestart: hidden", board);
		Assert.True (seconds (board) > before);
	}

	[Fact]
	public void leavingABoardSavesItAndReturnsToItsPage () {
		string levels = play ("EasyClick", "nextClicked", "nextClicked", "45", "0", "backClick");
		Assert.StartsWith ("levels\n", levels);
		Assert.Contains ("\n45: 45 Unsolved\n", levels);
		Assert.Equal ('b', ((string)game ("game_saved", 45))[0]);
		levels = play ("45", "Escape");
		Assert.StartsWith ("levels\n", levels);
		Assert.Contains ("\n41: 41", levels);
		// A board left from the win popup opens fresh.
		play ("41");
		solve (41);
		Assert.DoesNotContain ("[brownImage]", play ("backClick", "41"));
	}

	[Fact]
	public void theRatingPromptComesAfterTheThirdGameOnce () {
		play ("btn_de", "EasyClick");
		for (int id = 1; id <= 3; id++) {
			play (id.ToString ());
			solve (id);
			string levels = play ("transitionToLevelsAfterGameCompleted");
			Assert.Equal (id == 3, levels.Contains ("popupText"));
			Assert.Equal (id < 3 ? id : 2, output.ToString ().Split ("[ad] interstitial shown").Length - 1);
		}
		Assert.Contains ("popupText: Gefällt dir das Spiel? Bitte bewerte es im Store.", Player.screen ());
		Assert.Contains ("popupOk: Jetzt bewerten", Player.screen ());
		string hidden = play ("okClick");
		Assert.Contains ("[open] market://details?id=", output.ToString ());
		Assert.DoesNotContain ("popupText", hidden);
		Assert.DoesNotContain ("popupText", play ("backClick", "EasyClick"));
	}

	[Fact]
	public void howToPlayShowsSixPagesWithTheirTitle () {
		play ("btn_es");
		string page = play ("HowToPlayClick");
		int[] last = { 2, 4, 7, 10, 13, 15 };
		for (int n = 1; n <= 6; n++) {
			Assert.StartsWith ("how_to_play" + n + "\n", page);
			Assert.Contains ("HowToPlay1Label: Cómo jugar", page);
			Assert.Contains ("howToPlay" + last[n - 1] + ": ", page);
			if (n < 6) {
				page = play ("HowToPlay" + n + "ClickForward");
			}
		}
		Assert.StartsWith ("how_to_play5\n", play ("HowToPlay6ClickBackwards"));
		Assert.StartsWith ("how_to_play4\n", play ("HowToPlay5ClickBackwards"));
		Assert.StartsWith ("home\n", play ("backClick"));
		Assert.StartsWith ("home\n", play ("HowToPlayClick", "Escape"));
	}

	[Fact]
	public void aFadeCoversTheSceneChangeInItsColour () {
		play ("EasyClick", "1", "backClick");
		Player.tap ("tempClick");
		float alpha = 0;
		while (Player.scene == "levels") {
			Player.run (Player.step);
			Assert.True (GUI.color.a > alpha && GUI.color.r == 1);
			alpha = GUI.color.a;
		}
		Assert.Equal (1, alpha);
		Assert.Equal ("board", Player.scene);
		Player.run (0.2f);
		Assert.True (GUI.color.a < 0.3f);
		Assert.DoesNotContain ("AutoFade", Player.screen ());
		Player.tap ("backClick");
		Player.run (0.2f);
		Assert.True (GUI.color.a > 0.5f && GUI.color.r == 0);
		Assert.Contains ("AutoFade", Player.screen ());
	}
}
