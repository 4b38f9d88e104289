// The jobs of the game, played as the player plays them: from StartScene, through the example's
// presses, asserting on what the scene then shows and on the state GameManager keeps.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in keeps static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// From the starting zeros, these taps leave the tiles at 4, 5 and 2, the values
	/// TheTileLockOpensTheCabinetOnce shows opening the cabinet.
	/// </summary>
	static readonly string[] OpenCabinet = Taps (0, 4).Concat (Taps (1, 5)).Concat (Taps (2, 2)).ToArray ();
	/// <summary>
	/// Order matters: the glass goes on stand 14 first, the selected milk fills it, and the third
	/// put takes the latte into the inventory.
	/// </summary>
	static readonly string[] Latte = { "GetGlass", "PushItemSelect 1", "PushButtonWall 14", "TapButtonPut14", "GetMilkAndIcecoffee", "PushItemSelect 6", "TapButtonPut14", "TapButtonPut14" };
	/// <summary>
	/// The cake and the latte must both be held before the bear; the first TapBear takes the cake
	/// and the second takes the latte, which shows the card's pick-up button.
	/// </summary>
	static readonly string[] Card = OpenCabinet.Append ("GetCake").Concat (Latte).Concat (new[] { "PushButtonWall 16", "TapBear", "TapBear", "GetIcCard", "PushItemSelect 9", "TapIcCardTouch" }).ToArray ();
	/// <summary>
	/// Digits turns each character into one press, so this is four digit presses followed by button
	/// 13, which the door-code tests show checks the entry.
	/// </summary>
	static readonly string[] Code = Digits ("5900").Append ("PushDigitButton 13").ToArray ();
	/// <summary>
	/// With the driver selected, spot 12's close-up shows the exit key's pick-up button.
	/// </summary>
	static readonly string[] ExitKey = { "GetDriver", "PushItemSelect 10", "PushButtonWall 12", "TapButton12_2", "GetExitdoorKey" };
	/// <summary>
	/// Slot numbers follow the icon order listed in EnteringTheGameSetsItUp, from memo at 0 to
	/// driver at 10; slot 5 holds the exit key.
	/// </summary>
	static readonly string[] SelectExitKey = { "PushItemSelect 5" };

	/// <summary>
	/// xUnit builds a new instance for each test, so each test counts only its own console lines.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public GameTests () {
		// Output is redirected before the load, so the scene line and every later render line land
		// in the writer.
		Console.SetOut (output);
		// RegisterScene assigns by key, so registering again in every test overwrites the entries
		// rather than throwing.
		Program.RegisterScenes ();
		SceneManager.LoadScene ("StartScene");
	}

	/// <summary>
	/// For example, Taps (0, 4) gives four "TapColorTile 0" lines.
	/// </summary>
	static string[] Taps (int tile, int count) {
		return Enumerable.Repeat ("TapColorTile " + tile, count).ToArray ();
	}

	static string[] Digits (string code) {
		return code.Select (c => "PushDigitButton " + c).ToArray ();
	}

	/// <summary>
	/// Each press is one full frame; a press no button handles only prints a line, so it fails no
	/// test by itself.
	/// </summary>
	static void Play (params string[] presses) {
		foreach (string press in presses) {
			Program.Press (press);
		}
	}

	/// <summary>
	/// Arrays of press arrays are flattened in order, so sequences can be passed without
	/// concatenating them first.
	/// </summary>
	static void Play (params string[][] parts) {
		Play (parts.SelectMany (p => p).ToArray ());
	}

	/// <summary>
	/// Reloading the title drops every object, so each loop round starts a new GameManager with no
	/// held items.
	/// </summary>
	static void Restart () {
		SceneManager.LoadScene ("StartScene");
		Play ("PushStartButton 0");
	}

	static GameManager Game {
		// Single throws outside GameScene or with duplicates; it is re-read on each use, because
		// references from a scene that was reloaded are stale.
		get { return Engine.Behaviours ().OfType<GameManager> ().Single (); }
	}

	static string SpriteOf (GameObject gameObject) {
		// This works only on objects Bind gave an Image, that is, names not starting with "text",
		// and only once a sprite is set.
		return gameObject.GetComponent<Image> ().sprite.name;
	}

	static string TextOf (GameObject gameObject) {
		return gameObject.GetComponent<Text> ().text;
	}

	/// <summary>
	/// The tuple order is left, back, right, matching the columns of the movement table.
	/// </summary>
	static (bool, bool, bool) Arrows () {
		return (Game.buttonLeft.activeSelf, Game.buttonBack.activeSelf, Game.buttonRight.activeSelf);
	}

	[Fact]
	public void AnyStartButtonLoadsTheGame () {
		// The start handler takes a number, and 3 shows that any value works.
		Play ("PushStartButton 3");
		Assert.Equal ("GameScene", Engine.sceneName);
	}

	[Fact]
	public void TheEndScreenLeadsBackToTheTitle () {
		// The full winning path ends in EndScene, and its title button returns to StartScene.
		Play (new[] { "PushStartButton 0" }, Code, Card, ExitKey, SelectExitKey, new[] { "TapButtonExitdoor", "PushTitleButton" });
		Assert.Equal ("StartScene", Engine.sceneName);
	}

	[Fact]
	public void EveryClickPlaysThePianoOnce () {
		Play ("PushStartButton 0", "PushButtonRight", "PushItemSelect 1");
		// Three presses give exactly three sound lines, although the first press swaps scenes
		// within its frame.
		Assert.Equal (3, output.ToString ().Split ('\n').Count (line => line == "sound piano"));
	}

	[Fact]
	public void EnteringTheGameSetsItUp () {
		Play ("PushStartButton 0");
		GameManager game = Game;
		Assert.Equal (9, game.wallNo);
		// Vector3 formats with the invariant culture; wall 9 gives -1000 × (9 − 1) = -8000.
		Assert.Equal ("(-8000, 0, 0)", game.panelWalls.transform.localPosition.ToString ());
		GameObject[] icons = { game.imageMemo, game.imageGlass, game.imageRestroomKey, game.imageMemoA, game.imageRegisterKey, game.imageExitdoorKey, game.imageMilkAndIcecoffee, game.imageIceCafelatte, game.imageCake, game.imageICCard, game.imageDriver };
		Assert.DoesNotContain (icons, icon => icon.activeSelf);
		Assert.True (game.buttonGetRestroomKey.activeSelf);
		Assert.Equal (new[] { 0, 0, 0 }, game.value_tiles);
		Assert.Equal (new[] { -1, -1, -1, -1 }, game.digit);
		Assert.Equal ((true, false, true), Arrows ());
		Assert.False (game.buttonMessage.activeSelf || game.buttonPicture.activeSelf);
	}

	[Fact]
	public void MovingFollowsTheSwitchesAndShowsEachViewsArrows () {
		Play ("PushStartButton 0");
		(string press, int wall, bool left, bool back, bool right)[] steps = {
			("PushButtonRight", 8, true, false, true),
			("PushButtonRight", 15, true, false, true),
			("PushButtonLeft", 8, true, false, true),
			("PushButtonLeft", 9, true, false, true),
			("PushButtonLeft", 5, true, false, true),
			("PushButtonWall 6", 6, false, true, true),
			("PushButtonRight", 11, true, true, false),
			("PushButtonBack", 5, true, false, true),
			("PushButtonWall 0", 5, true, false, true),
			("PushButtonWall 22", 5, true, false, true),
			("PushButtonWall 21", 21, false, true, false),
			("PushButtonBack", 2, false, true, false),
			("PushButtonBack", 9, true, false, true),
		};
		foreach (var step in steps) {
			Play (step.press);
			Assert.Equal (step.wall, Game.wallNo);
			// For example, wall 15 must sit at x = -14000.
			Assert.Equal (-1000f * (step.wall - 1), Game.panelWalls.transform.localPosition.x);
			Assert.Equal ((step.left, step.back, step.right), Arrows ());
		}
	}

	[Fact]
	public void SelectingMarksOneSlotAndAgainClearsIt () {
		// A slot counts as marked when its icon button shows the "imageItemSelected" sprite; slots
		// 0 to 10 are scanned.
		Func<int[]> marked = () => Enumerable.Range (0, 11).Where (i => SpriteOf (Game.buttonIconItems [i]) == "imageItemSelected").ToArray ();
		Play ("PushStartButton 0", "PushItemSelect 2");
		Assert.Equal (new[] { 2 }, marked ());
		Play ("PushItemSelect 10");
		Assert.Equal (new[] { 10 }, marked ());
		// Slots 11 and -1 are out of range and leave slot 10 selected.
		Play ("PushItemSelect 11", "PushItemSelect -1");
		Assert.Equal (10, Game.iSelectedItem);
		Play ("PushItemSelect 10");
		Assert.Equal (-1, Game.iSelectedItem);
		Assert.Empty (marked ());
	}

	[Fact]
	public void PickingUpShowsTheItemOnce () {
		// Before the cabinet opens, the cake can't be taken.
		Play ("PushStartButton 0", "GetCake");
		GameManager game = Game;
		Assert.False (game.imageCake.activeSelf);
		Play (OpenCabinet);
		(string get, GameObject icon, Sprite picture, string message, GameObject button)[] items = {
			("GetMemo", game.imageMemo, game.spriteMemo, "メモを手に入れた", game.buttonGetMemo),
			("GetGlass", game.imageGlass, game.spriteGlass, "グラスを手に入れた", null),
			("GetCake", game.imageCake, game.spriteCake, "ケーキを手に入れた", null),
			("GetRestroomKey", game.imageRestroomKey, game.spriteRestroomKey, "トイレの鍵を手に入れた", game.buttonGetRestroomKey),
			("GetDriver", game.imageDriver, game.spriteDriver, "ドライバーを手に入れた", game.buttonGetDriver),
			("GetMilkAndIcecoffee", game.imageMilkAndIcecoffee, game.spriteMilkAndIcecoffee, "ミルクとアイスコーヒーを手に入れた", game.buttonGetMilkAndIcecoffee),
			("GetExitdoorKey", game.imageExitdoorKey, game.spriteExitdoorKey, "出口の鍵を手に入れた", game.buttonGetExitdoorKey),
			("GetRegisterKey", game.imageRegisterKey, game.spriteRegisterKey, "レジの鍵を手に入れた", game.buttonGetRegisterKey),
			("GetIcCard", game.imageICCard, game.spriteIcCard, "ICカードを手に入れた", game.buttonGetIcCard),
			("GetMemoA", game.imageMemoA, game.spriteMemoA, "メモAを手に入れた", game.buttonGetMemoA),
		};
		// Each item is picked up, checked, and then, after the message is closed, picked up again;
		// the message stays hidden, so a second pick-up shows nothing. Glass and cake have no
		// pick-up button checked here.
		foreach (var item in items) {
			Play (item.get);
			Assert.True (item.icon.activeSelf && game.buttonPicture.activeSelf && game.buttonMessage.activeSelf);
			Assert.Equal (item.picture.name, SpriteOf (game.imagePicture));
			Assert.Equal (item.message, TextOf (game.textMessage));
			Assert.False (item.button != null && item.button.activeSelf);
			Play ("PushButtonMessage", item.get);
			Assert.False (game.buttonMessage.activeSelf);
		}
	}

	[Fact]
	public void ClosingHidesMessageAndPicture () {
		// Either close button hides both panels; Restart lets the memo be picked up again for the
		// second round.
		foreach (string close in new[] { "PushButtonMessage", "PushButtonPicutre" }) {
			Restart ();
			Play ("GetMemo", close);
			Assert.False (Game.buttonMessage.activeSelf || Game.buttonPicture.activeSelf);
		}
	}

	[Fact]
	public void CloseUpsShowTheirPickUpButtons () {
		Play ("PushStartButton 0");
		GameManager game = Game;
		(string[] presses, string tap, int wall, string closeUp, GameObject button)[] spots = {
			(new[] { "PushButtonWall 1" }, "TapButton1_2", 1, "back_01_after", game.buttonGetMemo),
			(new[] { "PushButtonWall 7" }, "TapButton7_2", 7, "back_07_2", game.buttonGetRegisterKey),
			(new[] { "GetRegisterKey", "PushItemSelect 4", "PushButtonWall 10" }, "TapButton10_2", 10, "back_10_2", game.buttonGetMemoA),
			(new[] { "GetDriver", "PushItemSelect 10", "PushButtonWall 12" }, "TapButton12_2", 12, "back_12_2", game.buttonGetExitdoorKey),
			(new[] { "PushButtonWall 13" }, "TapButton13_2", 13, "back_13_2", game.buttonGetMilkAndIcecoffee),
			(new[] { "GetRestroomKey", "PushItemSelect 2", "PushButtonWall 5" }, "TapButton5_2", 5, "back_05_2", null),
		};
		// Before the tap the pick-up button is hidden; the tap swaps that wall's image for the
		// close-up and shows the button.
		foreach (var spot in spots) {
			Play (spot.presses);
			Assert.False (spot.button != null && spot.button.activeSelf);
			Play (spot.tap);
			Assert.Equal (spot.closeUp, SpriteOf (game.imageWalls [spot.wall]));
			Assert.True (spot.button == null || spot.button.activeSelf);
		}
		Play ("TapButton5_3");
		Assert.Equal (6, game.wallNo);
		// Going back to wall 5 and tapping its close-up twice leaves the view on wall 6, as
		// checked.
		Play ("PushButtonWall 5", "TapButton5_2", "TapButton5_2");
		Assert.Equal (6, game.wallNo);

		// A second tap closes the memo's close-up; once the memo is held, its button stays hidden.
		Play ("PushButtonWall 1", "TapButton1_2", "TapButton1_2");
		Assert.Equal ("back_01", SpriteOf (game.imageWalls [1]));
		Assert.False (game.buttonGetMemo.activeSelf);
		Play ("GetMemo", "TapButton1_2");
		Assert.False (game.buttonGetMemo.activeSelf);
	}

	[Fact]
	public void LockedSpotsNeedTheItemHeldAndSelected () {
		(string get, string select, string[] spot)[] spots = {
			("GetRestroomKey", "PushItemSelect 2", new[] { "PushButtonWall 5", "TapButton5_2" }),
			("GetRegisterKey", "PushItemSelect 4", new[] { "PushButtonWall 10", "TapButton10_2" }),
			("GetDriver", "PushItemSelect 10", new[] { "PushButtonWall 12", "TapButton12_2" }),
			("GetMemoA", "PushItemSelect 3", new[] { "PushButtonWall 6", "TapButtonPut6" }),
			("GetIcCard", "PushItemSelect 9", new[] { "TapIcCardTouch" }),
			("GetGlass", "PushItemSelect 1", new[] { "PushButtonWall 14", "TapButtonPut14" }),
		};
		foreach (var spot in spots) {
			// Held with another item selected, then selected but not held.
			foreach (string[] presses in new[] { new[] { spot.get, "PushItemSelect 0" }, new[] { spot.select } }) {
				Restart ();
				Play (presses, spot.spot);
				// None of the four effects may have happened: still scene 1, no memo A placed, no
				// card touched, no glass on the stand.
				Assert.Equal ((1, false, false, GameManager.GLASS_NONE_PUT), (Game.iScene, Game.isMemoAPut, Game.isIcCardTouched, Game.iGlassPutState));
			}
		}
	}

	[Fact]
	public void MemoAOnTheBoardIsMagnifiedByZooming () {
		Play ("PushStartButton 0", "GetMemoA", "PushItemSelect 3", "PushButtonWall 6", "TapButtonPut6");
		Assert.True (Game.imagePut6.activeSelf);
		Assert.Equal ("spriteMemoA", SpriteOf (Game.imagePut6));
		// Zooming after placing swaps both the board's sprite and the inventory icon to the
		// pickled sprite.
		Play ("TapButton6_2");
		Assert.Equal ("back_06_2", SpriteOf (Game.imageWalls [6]));
		Assert.Equal ("spriteMemoAPickled", SpriteOf (Game.imagePut6));
		Assert.Equal ("spriteMemoAPickled", SpriteOf (Game.imageMemoA));
	}

	[Fact]
	public void MemoAPlacedOnTheZoomedBoardIsMagnifiedAndPlacedOnce () {
		Play ("PushStartButton 0", "GetMemoA", "PushItemSelect 3", "PushButtonWall 6", "TapButton6_2", "TapButtonPut6");
		Assert.True (Game.isMemoAPut && Game.isMemoAPickled);
		Assert.Equal ("spriteMemoAPickled", SpriteOf (Game.imagePut6));
		// Placing again and leaving then returning keeps the one placed, pickled memo.
		Play ("TapButton6_2", "TapButtonPut6", "PushButtonWall 5", "PushButtonWall 6");
		Assert.True (Game.imagePut6.activeSelf);
		Assert.Equal ("spriteMemoAPickled", SpriteOf (Game.imagePut6));
		Assert.Equal ("spriteMemoAPickled", SpriteOf (Game.imageMemoA));
	}

	[Fact]
	public void TheTileLockOpensTheCabinetOnce () {
		Play ("PushStartButton 0", "PushButtonWall 2");
		// While the cabinet is shut, its pick-up buttons stay hidden.
		Assert.False (Game.buttonGetCake.activeSelf || Game.buttonGetGlass.activeSelf);
		Play ("PushButtonWall 21", "TapColorTile 0");
		// One tap takes tile 0 from 0 to 1, shown on both the tap button and the wall image.
		Assert.Equal ("color_tiles[1]", SpriteOf (Game.button_tiles [0]));
		Assert.Equal ("color_tiles[1]", SpriteOf (Game.image_tiles [0]));
		// Tile 1 goes round once past the last colour.
		Play (Taps (0, 3), Taps (1, 11), Taps (2, 2));
		Assert.True (Game.isCabinetOpen);
		Assert.Equal ("キャビネットが空いた", TextOf (Game.textMessage));
		// A tap after opening leaves tile 0 at 4, as the next assertion shows.
		Play ("TapColorTile 0", "PushButtonBack");
		Assert.Equal (new[] { 4, 5, 2 }, Game.value_tiles);
		Assert.Equal ("back_02_after", SpriteOf (Game.imageWalls [2]));
		Assert.True (Game.buttonGetCake.activeSelf && Game.buttonGetGlass.activeSelf);
		// Each wall tile shows the colour sprite indexed by its value.
		Assert.Equal (new[] { "color_tiles[4]", "color_tiles[5]", "color_tiles[2]" }, Game.image_tiles.Select (SpriteOf));
	}

	[Fact]
	public void TheGlassStandMakesALatteToTake () {
		Play ("PushStartButton 0", "GetGlass", "GetMilkAndIcecoffee", "PushButtonWall 14", "PushItemSelect 1", "TapButtonPut14");
		Assert.True (Game.imageGlassPut.activeSelf);
		Assert.Equal ("spriteGlass", SpriteOf (Game.imageGlassPut));
		Play ("PushItemSelect 6", "TapButtonPut14");
		Assert.Equal ("spriteIceCafelatte", SpriteOf (Game.imageGlassPut));
		Play ("TapButtonPut14");
		Assert.True (Game.imageIceCafelatte.activeSelf && Game.doesIceCafelatteHave);
		Assert.False (Game.imageGlassPut.activeSelf);

		// With the latte in hand, the glass is not filled again.
		Play ("PushItemSelect 1", "TapButtonPut14", "PushItemSelect 6", "TapButtonPut14");
		Assert.Equal (GameManager.GLASS_EMPTY_PUT, Game.iGlassPutState);
	}

	[Fact]
	public void TheBearTakesCakeThenLatteForTheCard () {
		// Without cake or latte, tapping the bear changes nothing.
		Play ("PushStartButton 0", "PushButtonWall 16", "TapBear");
		Assert.False (Game.isCakePut || Game.isIceCafelattePut || Game.buttonGetIcCard.activeSelf);
		Play (OpenCabinet, new[] { "GetCake" }, Latte, new[] { "PushButtonWall 16", "TapBear" });
		Assert.True (Game.imageCakePut.activeSelf);
		Assert.False (Game.imageCake.activeSelf || Game.doesCakeHave || Game.buttonGetIcCard.activeSelf);
		Play ("TapBear");
		Assert.True (Game.imageIceCafelattePut.activeSelf);
		Assert.False (Game.imageIceCafelatte.activeSelf || Game.doesIceCafelatteHave);
		Assert.True (Game.buttonGetIcCard.activeSelf);
	}

	[Fact]
	public void TheIcCardRegistersOnce () {
		Play ("PushStartButton 0", "GetIcCard", "PushItemSelect 9", "TapIcCardTouch");
		Assert.True (Game.isIcCardTouched);
		Assert.Equal ("ICカードをかざした", TextOf (Game.textMessage));
		// A second touch shows no new message.
		Play ("PushButtonMessage", "TapIcCardTouch");
		Assert.False (Game.buttonMessage.activeSelf);
	}

	[Fact]
	public void TheDoorCodeIsShownAndChecked () {
		Play (new[] { "PushStartButton 0", "PushButtonWall 20" }, Digits ("59"));
		// Unfilled places show an empty string.
		Assert.Equal (new[] { "5", "9", "", "" }, Game.textDigits.Select (TextOf));
		Play (Digits ("00"), new[] { "PushDigitButton 13" });
		Assert.True (Game.isDigitOK);
		Assert.Equal ("暗証番号が一致", TextOf (Game.textMessage));
	}

	[Fact]
	public void TheDoorCodeKeepsFourDigitsAndNeedsThemAll () {
		// The fifth digit is ignored; only the first four are kept.
		Play (new[] { "PushStartButton 0", "PushButtonWall 20" }, Digits ("59001"));
		Assert.Equal (new[] { 5, 9, 0, 0 }, Game.digit);
		// Button 11 clears the display.
		Play ("PushDigitButton 11");
		Assert.Equal (new[] { "", "", "", "" }, Game.textDigits.Select (TextOf));
		foreach (string code in new[] { "590", "5901" }) {
			// A short entry or a wrong code, checked with 13, neither succeeds nor shows a
			// message; 11 clears after each attempt.
			Play (Digits (code), new[] { "PushDigitButton 13", "PushDigitButton 11" });
			Assert.False (Game.isDigitOK || Game.buttonMessage.activeSelf);
		}
		Play (Code);
		Assert.True (Game.isDigitOK);
	}

	[Fact]
	public void TheExitDoorOpensWithCodeCardAndKey () {
		Play (new[] { "PushStartButton 0" }, Code, Card, ExitKey, SelectExitKey, new[] { "TapButtonExitdoor" });
		Assert.Equal ("EndScene", Engine.sceneName);
	}

	[Fact]
	public void TheExitDoorStaysShutWithAnyConditionMissing () {
		// Each row leaves out one of code, card, exit key and the key's selection.
		string[][][] missing = {
			new[] { Card, ExitKey, SelectExitKey },
			new[] { Code, ExitKey, SelectExitKey },
			new[] { Code, Card, SelectExitKey },
			new[] { Code, Card, ExitKey },
		};
		foreach (string[][] presses in missing) {
			Restart ();
			Play (presses);
			Play ("TapButtonExitdoor");
			Assert.Equal ("GameScene", Engine.sceneName);
		}
	}
}
