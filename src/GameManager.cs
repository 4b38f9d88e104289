/*
 * Runs a point-and-tap room puzzle inside one scene: a strip of wall images slides so that one
 * wall shows at a time, and the arrow and back buttons move between walls through fixed switch
 * tables. Tap handlers check item-ownership flags together with the selected inventory slot, then
 * change backgrounds, reveal pickup buttons or set puzzle flags. Each navigation entry point
 * changes wallNo and then calls DisplayWall, DisplayIconButtons and ClearButtons, so the wall
 * redraw, the selection highlight and the closing of popups stay in step. Puzzle state lives in
 * public fields shared by the display and tap methods: colour tiles, a four-digit code, the glass
 * state and the items placed on the bear. The exit loads EndScene only when the code, card and
 * exit-key conditions all hold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Start calls SetActive and GetComponent on the inspector-assigned objects and arrays with no null
/// checks, so each referenced field has to be filled in the scene before play.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// DisplayWall moves this container's local x position so that only the current wall's image is
	/// in view.
	/// </summary>
	public GameObject panelWalls;
	/// <summary>
	/// Indexed directly by the WALL_ constants, so reaching WALL_21 needs at least 22 entries; slot
	/// 0 is never read here.
	/// </summary>
	public GameObject[] imageWalls;

	/// <summary>
	/// Current wall, 1 to 21 when set through PushButtonWall; the navigation tables and DisplayWall
	/// both branch on it.
	/// </summary>
	public int wallNo;

	/// <summary>
	/// Holds -1 when nothing is selected, otherwise an ITEM_ index that is also the slot in
	/// buttonIconItems; tap handlers compare it with ITEM_ constants to decide whether an item is
	/// being used.
	/// </summary>
	public int iSelectedItem;
	public bool isCabinetOpen;
	public bool isIcCardTouched;
	public bool isCakePut;
	public bool isIceCafelattePut;
	/// <summary>
	/// Only PushDigitButton sets this to true, after a successful check; apart from Start, no code
	/// clears it again.
	/// </summary>
	public bool isDigitOK;

	public GameObject textMessage;
	public GameObject imagePicture;
	public GameObject buttonMessage;
	public GameObject buttonPicture;
	public GameObject buttonLeft;
	public GameObject buttonRight;
	public GameObject buttonBack;
	public Sprite spriteMemoA;
	public Sprite spriteMemoAPickled;
	public Sprite spriteGlass;
	public Sprite spriteIceCafelatte;
	public Sprite spriteMemo;
	public Sprite spriteCake;
	public Sprite spriteRestroomKey;
	public Sprite spriteDriver;
	public Sprite spriteMilkAndIcecoffee;
	public Sprite spriteExitdoorKey;
	public Sprite spriteRegisterKey;
	public Sprite spriteIcCard;

	/// <summary>
	/// Number of digits entered so far (0 to 4), which is also the index where the next digit is
	/// written.
	/// </summary>
	public int digit_count = 0;

	/// <summary>
	/// checkDigit compares this position by position against digit.
	/// </summary>
	public int[] digit_correct = {5,9,0,0};	//正解桁
	/// <summary>
	/// Declaring DIGIT_MAX after this line is legal because it is a const; Start fills every slot
	/// with DIGIT_NONE.
	/// </summary>
	public int[] digit = new int[DIGIT_MAX];	//設定桁
	public const int DIGIT_MAX=4;
	public const int DIGIT_NONE=-1;
	/// <summary>
	/// Button ids outside 0–9 are handled by PushDigitButton; an id such as 10 or 12 matches no
	/// branch and only redraws the display.
	/// </summary>
	public const int DIGIT_CLEAR=11;	//クリアボタン
	public const int DIGIT_CHECK=13;	//決定ボタン
	public GameObject[] textDigits;
	public GameObject[] buttonIconItems;



	/// <summary>
	/// Indexed by a tile value from 0 to TILE_MAXVALUE-1, so it needs six sprites.
	/// </summary>
	public Sprite[] color_tiles;
	/// <summary>
	/// Current value of each tile, reset to 0 in Start; it needs TILE_LENGTH entries.
	/// </summary>
	public int[] value_tiles;
	/// <summary>
	/// Combination checked by isMatchTile; reaching it from all zeros takes 4, 5 and 2 taps on the
	/// three tiles.
	/// </summary>
	public int[] correct_tiles = {4,5,2};
	public GameObject[] button_tiles;
	public GameObject[] image_tiles;
	public const int TILE_MAXVALUE=6;
	public const int TILE_LENGTH=3;

	public GameObject buttonPut6;
	public GameObject imagePut6;
	public GameObject imageGlassPut;
	/// <summary>
	/// TapButtonPut14 cycles this from NONE to EMPTY to ICECAFELATTE and back to NONE; DisplayWall
	/// reads it to draw the glass on wall 14.
	/// </summary>
	public int iGlassPutState = GLASS_NONE_PUT;
	//定数
	public const int GLASS_NONE_PUT = 1;
	public const int GLASS_EMPTY_PUT = 2;
	public const int GLASS_ICECAFELATTE_PUT = 3;


	//定数
	public const int ITEM_MEMO = 0;
	public const int ITEM_GLASS = 1;
	public const int ITEM_RESTROOM_KEY = 2;
	public const int ITEM_MEMO_A = 3;
	public const int ITEM_REGISTER_KEY = 4;
	public const int ITEM_EXITDOOR_KEY = 5;
	public const int ITEM_MILK_AND_ICECOFFEE = 6;
	public const int ITEM_ICECAFELATTE = 7;
	public const int ITEM_CAKE = 8;
	public const int ITEM_ICCARD = 9;
	public const int ITEM_DRIVER = 10;
	/// <summary>
	/// Loops run with i &lt;= ITEM_MAX, so buttonIconItems needs 11 entries (indices 0 to 10).
	/// </summary>
	public const int ITEM_MAX=10;//配列で用いる、この数値を含めて考えることとする。

	/// <summary>
	/// Ownership flags; TapBear clears doesCakeHave and doesIceCafelatteHave again when those items
	/// are placed.
	/// </summary>
	public bool doesMemoHave;
	public bool doesGlassHave;
	public bool doesRestroomKeyHave;
	public bool doesMemoAHave;
	public bool doesRegisterKeyHave;
	public bool doesExitdoorKeyHave;
	public bool doesMilkAndIcecoffeeHave;
	public bool doesIceCafelatteHave;
	public bool doesCakeHave;
	public bool doesIccardHave;
	public bool doesDriverHave;

	/// <summary>
	/// Pickup buttons; DisplayWall and the TapButton handlers show or hide them depending on the
	/// view and ownership flags.
	/// </summary>
	public GameObject buttonGetMemo;
	public GameObject buttonGetGlass;
	public GameObject buttonGetCake;
	public GameObject buttonGetMemoA;
	public GameObject buttonGetRestroomKey;
	public GameObject buttonGetRegisterKey;
	public GameObject buttonGetDriver;
	public GameObject buttonGetMilkAndIcecoffee;
	public GameObject buttonGetExitdoorKey;
	public GameObject buttonGetIcCard;

	//アイテム
	public GameObject imageMemo;
	public GameObject imageGlass;
	public GameObject imageRestroomKey;
	public GameObject imageMemoA;
	public GameObject imageRegisterKey;
	public GameObject imageExitdoorKey;
	public GameObject imageMilkAndIcecoffee;
	public GameObject imageIceCafelatte;
	public GameObject imageCake;
	public GameObject imageICCard;
	public GameObject imageDriver;

	public GameObject imageCakePut;
	public GameObject imageIceCafelattePut;

	//背景画像。演出シーン切り替え中は、このアニメーションに含まれる画像が優先で表示される。
	public Sprite back_01;
	public Sprite back_01_after;//背景画像一覧
	public Sprite back_02;
	public Sprite back_02_after;//背景画像一覧

	public Sprite back_05_1;//背景画像一覧
	public Sprite back_05_2;//背景画像一覧
	public Sprite back_06_1;//背景画像一覧
	public Sprite back_06_2;//背景画像一覧
	public Sprite back_06_3;//背景画像一覧
	public Sprite back_07_1;//背景画像一覧
	public Sprite back_07_2;//背景画像一覧
	public Sprite back_10_1;//背景画像一覧
	public Sprite back_10_2;//背景画像一覧

	public Sprite back_12_1;//背景画像一覧
	public Sprite back_12_2;//背景画像一覧
	public Sprite back_13_1;//背景画像一覧
	public Sprite back_13_2;//背景画像一覧
	public Sprite back_14_1;//背景画像一覧
	public Sprite back_14_2;//背景画像一覧
	public Sprite back_14_3;//背景画像一覧

	public Sprite back_16_1;//背景画像一覧
	public Sprite back_16_2;//背景画像一覧
	public Sprite back_17_1;//背景画像一覧
	public Sprite back_17_2;//背景画像一覧
	public Sprite back_20_1;//背景画像一覧
	public Sprite back_20_2;//背景画像一覧
	public Sprite back_20_3;//背景画像一覧
	public Sprite back_21_1;//背景画像一覧
	public Sprite back_21_2;//背景画像一覧

	//---------------------------------
	public Sprite back_14_0;
	public GameObject canvasGame;
	public GameObject canvasUI;

	/// <summary>
	/// Default icon sprite; imageItemSelected replaces it on the slot matching iSelectedItem.
	/// </summary>
	public Sprite imageItem;//こいつの差し替えでアイコン変更
	public Sprite imageItemSelected;

	public bool isMemoAPut;//メモＡがステージ６の台の上にあるかどうか
	public bool isMemoAPickled;//メモＡステージ６の台の上にあり、なおかつ拡大鏡で拡大済みであるかどうか


	public int iWall = 1;
	/// <summary>
	/// 1 is the normal view and 2 the alternate (zoomed or opened) view of the current wall;
	/// DisplayWall sets it back to 1 on every redraw, so an alternate view never carries over to
	/// another wall.
	/// </summary>
	public int iScene = 1;//演出シーン管理用

	public const int WALL_00 = 0;
	public const int WALL_01 = 1;
	public const int WALL_02 = 2;
	public const int WALL_03 = 3;
	public const int WALL_04 = 4;
	public const int WALL_05 = 5;
	public const int WALL_06 = 6;
	public const int WALL_07 = 7;
	public const int WALL_08 = 8;
	public const int WALL_09 = 9;
	public const int WALL_10 = 10;
	public const int WALL_11 = 11;
	public const int WALL_12 = 12;
	public const int WALL_13 = 13;
	public const int WALL_14 = 14;
	public const int WALL_15 = 15;
	public const int WALL_16 = 16;
	public const int WALL_17 = 17;
	public const int WALL_18 = 18;
	public const int WALL_19 = 19;
	public const int WALL_20 = 20;
	public const int WALL_21 = 21;
	/// <summary>
	/// Same value as WALL_21, the highest wall index.
	/// </summary>
	public const int MAX_WALL = 21;




	/// <summary>
	/// Resets the inventory, the flags and both puzzles, then draws the starting wall; it has to
	/// run before any button handler, since those rely on the arrays being initialised here.
	/// </summary>
	void Start () {
		//問答無用で9に飛ばす
		wallNo = WALL_09;

		//==================フラグ===============

		//===アイテム===
		imageMemo.SetActive(false);
		imageGlass.SetActive(false);
		imageRestroomKey.SetActive(false);
		imageMemoA.SetActive(false);
		imageRegisterKey.SetActive(false);
		imageExitdoorKey.SetActive(false);
		imageMilkAndIcecoffee.SetActive(false);
		imageIceCafelatte.SetActive(false);
		imageCake.SetActive(false);
		imageICCard.SetActive(false);
		imageDriver.SetActive(false);

		//アイテム取得フラグ
		doesMemoHave = false;
		doesGlassHave = false;
		doesRestroomKeyHave = false;
		doesMemoAHave = false;
		doesRegisterKeyHave = false;
		doesExitdoorKeyHave = false;
		doesMilkAndIcecoffeeHave = false;
		doesIceCafelatteHave = false;
		doesCakeHave = false;
		doesIccardHave = false;
		doesDriverHave = false;

		//アクションではなくフラグ管理・・・ボタン
		buttonGetRestroomKey.SetActive(true);//始めからトイレの鍵のみ見えるように




		//==============例外処置============
		iScene = 1;//演出シーン切り替え
		iSelectedItem = -1;//アイテムを選択していない状態
		isCabinetOpen = false;//食器棚が開いていない状態
		isIcCardTouched = false;//ICカードが触れられていない状態
		isDigitOK = false;//暗証番号が一致していない状態
		isMemoAPut = false;//メモAの置かれていない状態
		isMemoAPickled = false;//メモAが置かれているが、拡大されていない状態

		isCakePut = false;
		isIceCafelattePut = false;
		digit_count = 0;//桁の数

		canvasGame.SetActive(true);
		canvasUI.SetActive(true);

		//アイテムのアイコンの画像をデフォルトへ、初期化
		foreach(GameObject buttonIconItem in buttonIconItems)
		{
			buttonIconItem.GetComponent<Image>().sprite = imageItem;
		}

		//タイルの初期化
		for(int i=0;i<TILE_LENGTH;i++){
			value_tiles[i] = 0;
		}

		//暗証番号の初期化
		for(int i=0; i<DIGIT_MAX; i++){
			digit[i] = DIGIT_NONE;
		}

		//画面に表示する
		DisplayWall ();
		DisplayIconButtons ();

		//ボタンを初期化
		ClearButtons ();
	}

	void Update () {
	}

	//次の画面へ推移
	public void PushButtonRight(){

		// Right moves round the loop 9→8→15→5→9, and from 6 to 11; walls not listed keep wallNo
		// but are still redrawn.
		switch (wallNo) {
		case WALL_05:
			wallNo = WALL_09;
			break;
		case WALL_06:
			wallNo = WALL_11;
			break;
		case WALL_08:
			wallNo = WALL_15;
			break;			
		case WALL_09:
			wallNo = WALL_08;
			break;
		case WALL_15:
			wallNo = WALL_05;
			break;		
		}

		DisplayWall ();
		DisplayIconButtons ();
		ClearButtons ();
	}

	//左の画面へ推移
	public void PushButtonLeft(){

		// Left runs the same loop in reverse, 9→5→15→8→9, and undoes 6→11; any other wall is
		// redrawn unchanged.
		switch (wallNo) {
		case WALL_05:
			wallNo = WALL_15;
			break;
		case WALL_08:
			wallNo = WALL_09;
			break;
		case WALL_09:
			wallNo = WALL_05;
			break;
		case WALL_11:
			wallNo = WALL_06;
			break;
		case WALL_15:
			wallNo = WALL_08;
			break;
		}

		DisplayWall ();
		DisplayIconButtons ();
		ClearButtons ();
	}

	//前の画像へ推移
	public void PushButtonBack(){

		// Back leaves a detail wall for the wall it was reached from, for example 19→18→8 and
		// 21→2→9; unlisted walls stay put.
		switch (wallNo) {
		case WALL_01:
			wallNo = WALL_15;
			break;
		case WALL_02:
			wallNo = WALL_09;
			break;
		case WALL_04:
			wallNo = WALL_09;
			break;
		case WALL_06:
			wallNo = WALL_05;
			break;
		case WALL_07:
			wallNo = WALL_06;
			break;
		case WALL_10:
			wallNo = WALL_09;
			break;
		case WALL_11:
			wallNo = WALL_05;
			break;
		case WALL_12:
			wallNo = WALL_11;
			break;
		case WALL_13:
			wallNo = WALL_09;
			break;
		case WALL_14:
			wallNo = WALL_09;
			break;
		case WALL_16:
			wallNo = WALL_15;
			break;
		case WALL_17:
			wallNo = WALL_10;
			break;
		case WALL_18:
			wallNo = WALL_08;
			break;
		case WALL_19:
			wallNo = WALL_18;
			break;
		case WALL_20:
			wallNo = WALL_19;
			break;
		case WALL_21:
			wallNo = WALL_02;
			break;
		}

		DisplayWall ();
		DisplayIconButtons ();
		ClearButtons ();
	}


	//メゲジパネルを表示
	void DisplayMessage(string msg){
		// Shows the popup first and then sets its text, so the latest call's message is what
		// appears.
		buttonMessage.SetActive (true);
		textMessage.GetComponent<Text> ().text = msg;
	}



	//通路の画像を表示
	void DisplayWall(){

		// Each wall is 1000 local units to the left of the previous one: wall 1 sits at x = 0 and
		// wall 9 at -8000. A wallNo outside 1–21 leaves the panel where it was.
		if (WALL_01 <= wallNo && wallNo <= WALL_21) {
			panelWalls.transform.localPosition = new Vector3 ((-1000 * (wallNo - 1)), 0, 0);
		}

		//-------1面の食器棚------------
		if (wallNo == WALL_01) {
			imageWalls [WALL_01].GetComponent<Image> ().sprite = back_01;
			buttonGetMemo.SetActive (false);
		}

		//--------2面のレジ-----------------

		if (wallNo == WALL_02) {

			// The cabinet flag from the tile puzzle chooses between the closed and open background
			// and whether the cake and glass buttons appear.
			if (isCabinetOpen == false){
				imageWalls [WALL_02].GetComponent<Image> ().sprite = back_02;
				buttonGetCake.SetActive (false);
				buttonGetGlass.SetActive (false);
			}else{
				imageWalls [WALL_02].GetComponent<Image> ().sprite = back_02_after;
				buttonGetCake.SetActive (true);
				buttonGetGlass.SetActive (true);
			}

			// Mirrors the tile values onto the images on wall 2, so progress made on wall 21 shows
			// here as well.
			for (int i = 0; i < TILE_LENGTH; i++) {
				image_tiles [i].GetComponent<Image> ().sprite = color_tiles [value_tiles [i]];
			}
		}

		//-------------5面のトイレ------------------

		if (wallNo == WALL_05) {
			imageWalls [WALL_05].GetComponent<Image> ().sprite = back_05_1;
		} 

		//-------------6面の掲示板-----------------
		if (wallNo == WALL_06) {
			imageWalls [WALL_06].GetComponent<Image> ().sprite = back_06_1;

			// Draws the placed memo from the flags, in its enlarged form once isMemoAPickled is
			// set.
			if (isMemoAPut == false) {
				imagePut6.SetActive (false);
			} else {
				imagePut6.SetActive (true);

				if (isMemoAPickled == false) {
					imagePut6.GetComponent<Image> ().sprite = spriteMemoA;
				} else {
					imagePut6.GetComponent<Image> ().sprite = spriteMemoAPickled;
				}
			}
		}

		//------7面のレジのキッチン側--------------
		if (wallNo == WALL_07) {
			imageWalls [WALL_07].GetComponent<Image> ().sprite = back_07_1;
			// The register-key button starts hidden on each visit; only TapButton7_2 shows it.
			buttonGetRegisterKey.SetActive (false);//この画面初めは見えなくする
		}

		///============10面のトイレ、食器棚の部屋=============
		if (wallNo == WALL_10) {
			imageWalls [WALL_10].GetComponent<Image> ().sprite = back_10_1;
			buttonGetMemoA.SetActive (false);
		}

		//------------１２面のキッチンの食器棚、テーブル---------------

		if (wallNo == WALL_12) {
			imageWalls [WALL_12].GetComponent<Image> ().sprite = back_12_1;
			buttonGetExitdoorKey.SetActive (false);
		} 

		//--------１３面のキッチン側　牛乳、アイスコーヒー---------
		if (wallNo == WALL_13) {
			imageWalls [WALL_13].GetComponent<Image> ().sprite = back_13_1;
			buttonGetMilkAndIcecoffee.SetActive (false);
		}

		//==============１４面のグラス置き場=============================
		if (wallNo == WALL_14) {
			// Each of the three glass states gets its own drawing; another value would leave
			// imageGlassPut as it was.
			imageWalls [WALL_14].GetComponent<Image> ().sprite = back_14_0;

			if (iGlassPutState == GLASS_NONE_PUT) {
				imageGlassPut.SetActive (false);
			} else 	if (iGlassPutState == GLASS_EMPTY_PUT) {
				imageGlassPut.GetComponent<Image> ().sprite = spriteGlass;
				imageGlassPut.SetActive (true);
			} else if (iGlassPutState == GLASS_ICECAFELATTE_PUT) {
				imageGlassPut.GetComponent<Image> ().sprite = spriteIceCafelatte;
				imageGlassPut.SetActive (true);
			}
		}


		//-------------１６面のケーキ、アイスカフェラテ置き場--------------------------
		if (wallNo == WALL_16) {
			imageWalls [WALL_16].GetComponent<Image> ().sprite = back_16_1;
			if (isCakePut == true) {
				imageCakePut.SetActive (true);
			} else {
				imageCakePut.SetActive (false);
			}

			if (isIceCafelattePut == true) {
				imageIceCafelattePut.SetActive (true);
			} else {
				imageIceCafelattePut.SetActive (false);
			}

			// The card button appears only when both items are placed and the card is not yet
			// owned, the same rule TapBear applies.
			if ((isCakePut == true) && (isIceCafelattePut == true) && (doesIccardHave == false)) {
				buttonGetIcCard.SetActive (true);
			} else {
				buttonGetIcCard.SetActive (false);
			}
		}

		//-------------２０面の暗証番号--------------------------
		if (wallNo == WALL_20) {
			// Refreshes the entered digits whenever the keypad wall is shown.
			imageWalls [WALL_20].GetComponent<Image> ().sprite = back_20_2;
			DisplayDigit();
		}

		//模様タイルの表示↓（背景画像の封筒の所の話）
		if (wallNo == WALL_21) {
			imageWalls [WALL_21].GetComponent<Image> ().sprite = back_21_1;

			for (int i = 0; i < TILE_LENGTH; i++) {
				button_tiles [i].GetComponent<Image> ().sprite = color_tiles [value_tiles [i]];
			}
		}

		// Runs after the wall-specific drawing, so each TapButton handler starts from view 1 on
		// arrival.
		iScene = 1;

		// Arrow visibility depends only on wallNo, so it is refreshed last on each redraw.
		DisplayArrow ();


	}

	//左矢印、右矢印、後退ボタンの表示
	public void DisplayArrow(){
		// Arguments are in left, back, right order; corridor walls get left and right, while
		// detail walls fall to the default of back only.
		switch (wallNo) {
		case WALL_02:
			DisplayArrowButtons (false, true, false);
			break;
		case WALL_05:
			DisplayArrowButtons (true, false, true);
			break;
		case WALL_06:
			DisplayArrowButtons (false, true, true);
			break;
		case WALL_08:
			DisplayArrowButtons (true, false, true);
			break;
		case WALL_09:
			DisplayArrowButtons (true, false, true);
			break;
		case WALL_11:
			DisplayArrowButtons (true, true, false);
			break;
		case WALL_15:
			DisplayArrowButtons (true, false, true);
			break;
		default:
			DisplayArrowButtons (false, true, false);
			break;
		}
	}

	//矢印、戻るボタンの表示
	public void DisplayArrowButtons(bool isLeftButton,bool isBackButton,bool isRightButton){

		// Each flag maps directly onto SetActive of its button.
		if (isLeftButton == true) {
			buttonLeft.SetActive (true);
		} else {
			buttonLeft.SetActive (false);
		}

		if (isBackButton == true) {
			buttonBack.SetActive (true);
		} else {
			buttonBack.SetActive (false);
		}

		if (isRightButton == true) {
			buttonRight.SetActive (true);
		} else {
			buttonRight.SetActive (false);
		}
	}


	//アイテムを選択
	public void PushItemSelect(int iPosition){
		// Indexes outside 0 to ITEM_MAX are ignored, so buttonIconItems is never indexed out of
		// range here.
		if (0 <= iPosition && iPosition <= ITEM_MAX) {

		} else {
			return;
		}

		// With nothing selected, only the tapped icon is highlighted. Tapping the selected slot
		// again deselects it. Tapping a different slot moves the selection and redraws every icon,
		// so the old highlight is cleared: with 2 selected, tapping 5 leaves only slot 5
		// highlighted.
		if (iSelectedItem == -1) {
			iSelectedItem = iPosition;
			buttonIconItems [iPosition].GetComponent<Image>().sprite = imageItemSelected;
		} else if (iSelectedItem == iPosition) {
			iSelectedItem = -1;
			DisplayIconButtons ();
		} else {
			iSelectedItem = iPosition;
			DisplayIconButtons ();
		}
	}

	//全てのアイコンボタン表示を確認
	public void DisplayIconButtons(){
		// Highlights at most one slot, the one equal to iSelectedItem; -1 leaves every slot plain.
		for(int i = 0; i<=ITEM_MAX; i++){
			if (i == iSelectedItem && iSelectedItem != -1) {
				buttonIconItems[i].GetComponent<Image>().sprite = imageItemSelected;
			}else{
				buttonIconItems [i].GetComponent<Image>().sprite = imageItem;
			}

		}
	}



	//壁ボタンを押した時
	//wallNo =1 から wallNo =21
	//まで取り扱う
	//DisplayWallへ。
	public void PushButtonWall(int iWallNo){
		// An out-of-range wall number returns before any redraw, so the screen stays as it was.
		if (WALL_01 <= iWallNo && iWallNo <= WALL_21) {
			wallNo = iWallNo;
			Debug.Log ("wallNo:" + wallNo + " へ行きます");
		} else {
			return;
		}

		DisplayWall ();
		DisplayIconButtons ();
		ClearButtons ();
	}

	//メッセージパネルの非表示
	public void PushButtonMessage(){
		// Hides both the message and the picture, so one tap closes the whole popup.
		buttonMessage.SetActive (false);
		buttonPicture.SetActive (false);
	}

	//ピクチャーパネルの非表示
	public void PushButtonPicutre(){
		// Does the same as PushButtonMessage, so either popup button closes both parts.
		buttonMessage.SetActive (false);
		buttonPicture.SetActive (false);
	}

	//pictureに好きな画像を差し替え、表示
	public void DisplayPicture(Sprite sprite){
		// Used with DisplayMessage by the Get methods to show the item image above its message.
		buttonPicture.SetActive (true);
		imagePicture.GetComponent<Image> ().sprite = sprite;
	}

	//ボタンを初期化
	void ClearButtons(){
		// Called after every wall change so that a popup from the previous wall does not stay
		// open.
		buttonMessage.SetActive (false);
		buttonPicture.SetActive (false);
	}


	//-------------アイテムGET-----------------
	//メモを手に入れた時に、アイコン表示
	//ボタンメモを隠す
	public void GetMemo(){


		// The ownership flag makes repeat taps do nothing, so the popup and icon appear only once;
		// the other Get methods follow the same pattern.
		if (doesMemoHave == false) {
			doesMemoHave = true;

			imageMemo.SetActive (true);
			buttonGetMemo.SetActive (false);
			DisplayPicture (spriteMemo);
			DisplayMessage ("メモを手に入れた");
		}
	}

	//グラスを手に入れたとき、アイコン表示
	public void GetGlass(){
		// The glass button's visibility is left to DisplayWall, which ties it to isCabinetOpen on
		// wall 2.
		if (doesGlassHave == false) {
			doesGlassHave = true;
			imageGlass.SetActive (true);
			DisplayPicture (spriteGlass);
			DisplayMessage ("グラスを手に入れた");
		}
	}

	//もしも、食器棚が開いているなら
	//ケーキを手に入れた時に、アイコン表示
	public void GetCake(){
		// The cake needs the cabinet open as well as not being owned yet.
		if ((isCabinetOpen == true) && (doesCakeHave == false)) {
			doesCakeHave = true;
			imageCake.SetActive (true);
			DisplayPicture (spriteCake);
			DisplayMessage ("ケーキを手に入れた");
		}
	}

	//トイレの鍵を手に入れた時に、アイコン表示
	//ボタントイレの鍵を隠す
	public void GetRestroomKey(){
		if (doesRestroomKeyHave == false) {
			doesRestroomKeyHave = true;
			imageRestroomKey.SetActive (true);
			buttonGetRestroomKey.SetActive (false);
			DisplayPicture (spriteRestroomKey);
			DisplayMessage ("トイレの鍵を手に入れた");
		}
	}

	//ドライバーを手に入れた時に、アイコン表示
	//ボタン隠す
	public void GetDriver(){
		if (doesDriverHave == false) {
			doesDriverHave = true;
			imageDriver.SetActive (true);
			buttonGetDriver.SetActive (false);
			DisplayPicture (spriteDriver);
			DisplayMessage ("ドライバーを手に入れた");
		}
	}


	//ミルクとアイスコーヒーを手に入れた時に、アイコン表示
	//ボタン隠す
	public void GetMilkAndIcecoffee(){
		if (doesMilkAndIcecoffeeHave == false) {
			doesMilkAndIcecoffeeHave = true;
			imageMilkAndIcecoffee.SetActive (true);
			buttonGetMilkAndIcecoffee.SetActive (false);
			DisplayPicture (spriteMilkAndIcecoffee);
			DisplayMessage ("ミルクとアイスコーヒーを手に入れた");
		}

	}

	//出口の鍵を手に入れた時に、アイコン表示
	//ボタン隠す
	public void GetExitdoorKey(){
		if (doesExitdoorKeyHave == false) {
			doesExitdoorKeyHave = true;
			imageExitdoorKey.SetActive (true);
			buttonGetExitdoorKey.SetActive (false);
			DisplayPicture (spriteExitdoorKey);
			DisplayMessage ("出口の鍵を手に入れた");
		}
	}


	//レジの鍵を手に入れた時に、アイコン表示
	//ボタン隠す
	public void GetRegisterKey(){
		if (doesRegisterKeyHave == false) {
			doesRegisterKeyHave = true;
			imageRegisterKey.SetActive (true);
			buttonGetRegisterKey.SetActive (false);
			DisplayPicture (spriteRegisterKey);
			DisplayMessage ("レジの鍵を手に入れた");
		}
	}

	//ICカードを手に入れた時に、アイコン表示
	//ボタン隠す
	public void GetIcCard(){
		// After the card is taken, DisplayWall's rule for wall 16 keeps its button hidden because
		// doesIccardHave is true.
		if (doesIccardHave == false) {
			doesIccardHave = true;
			imageICCard.SetActive (true);
			buttonGetIcCard.SetActive (false);
			DisplayPicture (spriteIcCard);
			DisplayMessage ("ICカードを手に入れた");
		}
	}


	//メモAを手に入れた時に、アイコン表示
	//ボタン隠す
	public void GetMemoA(){
		if (doesMemoAHave == false) {
			doesMemoAHave = true;
			imageMemoA.SetActive (true);
			buttonGetMemoA.SetActive (false);
			DisplayPicture (spriteMemoA);
			DisplayMessage ("メモAを手に入れた");
		}

	}


	//----------１面--------------------
	//メモを手に入れる
	public void TapButton1_2(){
		// Toggles between the two views of wall 1; the memo button appears only in the second
		// view, and only while the memo is not owned.
		if (iScene == 1) {
			iScene = 2;
			imageWalls [WALL_01].GetComponent<Image> ().sprite = back_01_after;
			if (doesMemoHave == false) {
				buttonGetMemo.SetActive (true);
			}
		} else {
			iScene = 1;
			imageWalls [WALL_01].GetComponent<Image> ().sprite = back_01;
			buttonGetMemo.SetActive (false);
		}
	}

	//---------5面--------------------
	//トイレの鍵を持っているなら、トイレのメモのタップ可。
	public void TapButton5_2(){
		if (iScene == 1) {
			// The restroom key has to be both owned and selected; tapping with any other selection
			// does nothing.
			if ((doesRestroomKeyHave == true) && (iSelectedItem == ITEM_RESTROOM_KEY)) {
				iScene = 2;
				imageWalls [WALL_05].GetComponent<Image> ().sprite = back_05_2;
			}
		} else{//iScene=2のとき
			// In view 2, a tap goes to wall 6; PushButtonWall's redraw puts iScene back to 1.
			PushButtonWall (WALL_06);
		}
	}

	//トイレ内回転スイッチを押したら、ステージ６へ移る。
	public void TapButton5_3(){
		// Only reacts in view 2, after the key has been used.
		if (iScene == 2) {
				PushButtonWall (WALL_06);
		}
	}

	//-------6面---------------

	//もしも、メモAを持っているなら
	//メモAを置ける
	public void TapButtonPut6(){
		// Memo A has to be owned and selected. In view 1 it is placed with the sprite that matches
		// isMemoAPickled. In the enlarged view it is placed and marked enlarged at once, and both
		// the placed image and the inventory icon switch sprite. Once placed, further taps return.
		if ((doesMemoAHave == true)&&(iSelectedItem == ITEM_MEMO_A)) {//メモAを選択しているかどうか(ITEM_MEMO_A=3)
			
			if (iScene == 1) {
				if (isMemoAPut == false) {
					isMemoAPut = true;//置いた成功
					if (isMemoAPickled == false) {
						imagePut6.SetActive (true);
						imagePut6.GetComponent<Image> ().sprite = spriteMemoA;
					} else {
						imagePut6.SetActive (true);
						imagePut6.GetComponent<Image> ().sprite = spriteMemoAPickled;
						imageMemoA.GetComponent<Image> ().sprite = spriteMemoAPickled;
						isMemoAPickled = true;
					}
				} else {
					return;
				}
			}
			else {
				if (isMemoAPut == false) {
					imagePut6.SetActive (true);
					imagePut6.GetComponent<Image> ().sprite = spriteMemoAPickled;
					imageMemoA.GetComponent<Image> ().sprite = spriteMemoAPickled;
					isMemoAPut = true;
					isMemoAPickled = true;
				} else {
					return;
				}
			}
		}
	}

	//掲示板を拡大表示する
	//もしも、メモAが台に載っているなら拡大済みにする
	public void TapButton6_2(){
		// Zooming in while the memo is on the stand marks it enlarged and swaps both its placed
		// image and its inventory icon; zooming out only restores the background.
		if (iScene == 1) {
			iScene = 2;
			imageWalls [WALL_06].GetComponent<Image> ().sprite = back_06_2;//掲示板が大きくなる
			if (isMemoAPut == true) {
				imagePut6.GetComponent<Image> ().sprite = spriteMemoAPickled;
				imageMemoA.GetComponent<Image> ().sprite = spriteMemoAPickled;
				isMemoAPickled = true;
			}
		} else {
			iScene = 1;
			imageWalls [WALL_06].GetComponent<Image> ().sprite = back_06_1;//掲示板が元に戻る
		}
	}

	//-------7面---------------------------
	//レジの鍵を取得したかどうかで、取得ボタンを押す
	public void TapButton7_2(){
		// Toggles the view; the register-key button appears in view 2 only while the key is not
		// owned.
		if (iScene == 1) {
			iScene = 2;
			imageWalls [WALL_07].GetComponent<Image> ().sprite = back_07_2;
			if (doesRegisterKeyHave == false) {
				buttonGetRegisterKey.SetActive (true);
			}
		} else {
			iScene = 1;
			imageWalls [WALL_07].GetComponent<Image> ().sprite = back_07_1;
			buttonGetRegisterKey.SetActive (false);
		}
	}

	//一本道
	//-------10面---------------------------
	//レジの鍵を開しているなら
	//メモAを取得できる
	public void TapButton10_2(){
		// Opening view 2 needs the register key owned and selected; leaving view 2 needs nothing
		// and hides the memo A button.
		if (iScene == 1) {
			//レジの鍵を選択し、持っている
			if ((doesRegisterKeyHave == true)&&(iSelectedItem == ITEM_REGISTER_KEY)) {
				iScene = 2;
				imageWalls [WALL_10].GetComponent<Image> ().sprite = back_10_2;
				if (doesMemoAHave == false) {
					buttonGetMemoA.SetActive (true);
				}
			}
		} else {
			iScene = 1;
			imageWalls [WALL_10].GetComponent<Image> ().sprite = back_10_1;
			buttonGetMemoA.SetActive (false);
		}
	}

	//一本道
	//もしも、ドライバーを持っているなら、開ける。
	//もしも、開けたら、出口の鍵を取得する。
	//--------12面------------------------
	public void TapButton12_2(){
		// One-way: no branch sets iScene back to 1 here, so the opened view stays until
		// DisplayWall resets it on a wall change.
		if ((iScene == 1)&&(doesDriverHave == true)&&(iSelectedItem == ITEM_DRIVER)){
			iScene = 2;
			imageWalls [WALL_12].GetComponent<Image> ().sprite = back_12_2;
			if (doesExitdoorKeyHave == false) {
				buttonGetExitdoorKey.SetActive (true);
			}
		}
	}

	//一本道
	//もしも、ICカードを持っていたらICカードを使う
	//ICカードを使えたら、脱出可のフラグオンにする
	public void TapIcCardTouch(){

		// Once the card has been used, later taps return immediately, so the message is shown only
		// once.
		if (isIcCardTouched == true) {
			return;
		}

		if ((doesIccardHave == true)&&(iSelectedItem == ITEM_ICCARD)){
			isIcCardTouched = true;
			DisplayMessage("ICカードをかざした");
		}
	}




	//--------13面---------------
	//牛乳とアイスコーヒーの取得ボタンを表示
	public void TapButton13_2(){
		// One-way open; after that, taps do nothing until the wall is left.
		if (iScene == 1) {
			iScene = 2;
			imageWalls [WALL_13].GetComponent<Image> ().sprite = back_13_2;

			if (doesMilkAndIcecoffeeHave == false) {
				buttonGetMilkAndIcecoffee.SetActive (true);
			}
		} 
	}

	//もしも、glassが置かれていないなら
	//置く
	//もしも、iGlassPutState==2で、牛乳とアイスコーヒーを選択しているなら
	//アイスカフェラテが出来る
	//もしも,iGlassPutState=アイスカフェラテの状態の時に、タップして
	//アイスカフェラテを手に入れられる
	public void TapButtonPut14(){
		Debug.Log ("TapButtonPut14:");
		// Three-state glass machine. From NONE with the glass selected, the glass is placed
		// (EMPTY). From EMPTY with milk and ice coffee selected, the drink is made (ICECAFELATTE).
		// From ICECAFELATTE, any tap takes the drink and empties the spot again.
		if (iGlassPutState == GLASS_ICECAFELATTE_PUT) {
			
			Debug.Log ("アイスカフェラテを手に入れた");
			doesIceCafelatteHave = true;
			imageIceCafelatte.SetActive (true);
			iGlassPutState = GLASS_NONE_PUT;
			imageGlassPut.SetActive (false);
			DisplayPicture (spriteIceCafelatte);
			DisplayMessage ("アイスカフェラテを手に入れた");

		} else if (iGlassPutState == GLASS_EMPTY_PUT) {//glassが置いた状態であるとき
			
			// Once the latte is owned, an empty glass here cannot be filled again.
			if (doesIceCafelatteHave == false) {//アイコンをまだ所持していない
				if ((doesMilkAndIcecoffeeHave == true) && (iSelectedItem == ITEM_MILK_AND_ICECOFFEE)) {
					
					Debug.Log ("アイスカフェラテが出来た");
					iGlassPutState = GLASS_ICECAFELATTE_PUT;
					imageGlassPut.SetActive (true);
					imageGlassPut.GetComponent<Image> ().sprite = spriteIceCafelatte;
					DisplayMessage ("アイスカフェラテが出来た");
				}
			} else {//アイコンを所持済み
				return;
			}
		} else if (iGlassPutState == GLASS_NONE_PUT) {
			if (doesGlassHave == true) {
				if (iSelectedItem == ITEM_GLASS) {

					Debug.Log ("グラスを置いた");
					iGlassPutState = GLASS_EMPTY_PUT;
					imageGlassPut.SetActive (true);
					imageGlassPut.GetComponent<Image> ().sprite = spriteGlass;
					DisplayMessage ("グラスを置いた");
				}
			} else {
				return;
			}
		}
	}

	public void TapButton20(int iPosition){
		
	}


	//ケーキ、アイスカフェラテを置く
	//もしも、両方置かれていてICカードがまだ取得されていなかったら、ボタンICカードを取得を表示
	public void TapBear(){
		// Places at most one item per tap, checking the cake first: holding both, the first tap
		// places the cake and returns, and the second places the latte.
		if (doesCakeHave == true) {
			if (isCakePut == false) {
				imageCakePut.SetActive (true);
				isCakePut = true;
				imageCake.SetActive (false);
				doesCakeHave = false;
				DisplayMessage ("ケーキを置いた");

				// Shows the card button straight away when this placement completes the pair,
				// without waiting for a redraw.
				if ((isIceCafelattePut == true) && (doesIccardHave == false)) {
					buttonGetIcCard.SetActive (true);
				}
				return;
			}
		}

		if (doesIceCafelatteHave == true) {
			if (isIceCafelattePut == false) {
				imageIceCafelattePut.SetActive (true);
				isIceCafelattePut = true;
				imageIceCafelatte.SetActive (false);
				doesIceCafelatteHave = false;
				DisplayMessage ("アイスカフェを置いた");

				if ((isCakePut == true) && (doesIccardHave == false)) {
					buttonGetIcCard.SetActive (true);
				}
				return;
			}
		}
	}



	//もしも、isDigitOK=true
	//もしも、ICカードを触った状態になっているなら
	//もしも,出口の鍵を持っているなら、脱出への道を選ぶ

	public void TapButtonExitdoor(){
		// All three puzzle results plus the exit key owned and selected are needed; if any is
		// missing the tap does nothing.
		if ((isDigitOK == true) && (isIcCardTouched == true) && (doesExitdoorKeyHave == true) && (iSelectedItem == ITEM_EXITDOOR_KEY)) {
			SceneManager.LoadScene ("EndScene");
		} else {
			return;
		}
	}






	//cabinetOpenの動作----タイルのタップ
	//iPositionは横方向での位置検出、
	//次の色へ行く、末尾の色へ辿り着き次第、初っ端へ行く。
	//ボタン画像の更新
	//もしも、タイル全てが正しい状態になったら、オープンの処置
	public void TapColorTile(int iPosition){
		// Once the cabinet is open the tiles stop reacting, so a solved combination cannot be
		// changed.
		if (isCabinetOpen == false) {
			int value_tile = value_tiles [iPosition];
			// Steps the value forward and wraps: 2 becomes 3, and 5 becomes (5+1+6)%6 = 0.
			value_tile = (value_tile + 1 + TILE_MAXVALUE) % TILE_MAXVALUE;
			value_tiles [iPosition] = value_tile;

			// Updates both the tappable tile and its mirror image so the two walls stay in
			// agreement.
			button_tiles [iPosition].GetComponent<Image> ().sprite = color_tiles [value_tile];
			image_tiles [iPosition].GetComponent<Image> ().sprite = color_tiles [value_tile];

			// Checked after every tap, so the cabinet opens on the very tap that completes the
			// combination.
			if (isMatchTile ()) {
				isCabinetOpen = true;
				DisplayMessage ("キャビネットが空いた");
			} else {
			}
		}
	}

	//タイルが全て正解かどうか
	public bool isMatchTile(){
		// Returns false at the first tile that differs; all three have to match.
		for (int i = 0; i < TILE_LENGTH; i++) {
			if (correct_tiles [i] != value_tiles [i]) {
				return false;
			}
		}
		return true;
	}



	//補足
	//もしも暗証番号桁が４桁だったら、入力を受け付けない
	//暗証番号桁を増やす
	//もしも、クリアボタンだったら、
	//桁数を0，値を未設定に
	//もしも、決定ボタンで、数が合っていたら、isDigitOK=true。
	//表示更新

	public void PushDigitButton(int iPosition){
		// Digits fill slots left to right; once four are entered, further digits are ignored until
		// Clear.
		if (0 <= iPosition && iPosition <= 9) {

			if (DIGIT_MAX > digit_count) {
				digit [digit_count] = iPosition;
				digit_count += 1;
				if (DIGIT_MAX == digit_count) {
				}
			} else {
			}
		} else if (iPosition == DIGIT_CLEAR) {
			// Resets both the count and every slot, so the next digit goes back into slot 0.
			digit_count = 0;
			for (int i = 0; i < DIGIT_MAX; i++) {
				digit [i] = DIGIT_NONE;
			}
		} else if (iPosition == DIGIT_CHECK) {
			// A wrong code changes nothing and shows no message; the entered digits stay until
			// cleared.
			if (checkDigit()) {
				isDigitOK = true;
				DisplayMessage ("暗証番号が一致");
			}
		}

		// Redraws after every button, including ignored ones.
		DisplayDigit ();
	}

	//正解確認
	//暗証番号を正解したかの返り値を返す
	public bool checkDigit(){
		// Slots that are still unfilled hold -1, so an incomplete entry never matches.
		for (int i = 0; i < DIGIT_MAX; i++) {
			if (digit [i] != digit_correct [i]) {
				return false;
			}
		}
		return true;
	}

	//暗証番号を画面に表示する
	//表示方法
	public void DisplayDigit(){
		// DIGIT_NONE, or any value outside 0–9, shows as empty text, so unfilled slots look blank.
		for (int i = 0; i < DIGIT_MAX; i++) {
			int value_display = digit [i];
			if (0 <= value_display && value_display <= 9) {
				// The "D" format writes the single digit as plain decimal text.
				textDigits [i].GetComponent<Text> ().text = value_display.ToString ("D");
			} else {
				textDigits [i].GetComponent<Text> ().text = string.Empty;
			}
		}
	}

}
