/*
 * Builds a hexagon-shaped board of hex tiles, loads a level's target colour codes from a
 * comma-separated text file, and lets the player pick a colour from named palette colliders and
 * paint or erase cells until the board matches. GenerateBoard resets the player's entries and
 * calls GenerateGrid, which clears old tiles, lays out new ones with GenHexShape and loads the
 * target with ReadFile. Board walks visit rows x = -N..N and, within each, y from max(-N, -x-N) to
 * min(N, -x+N), so cell names, file rows and the intArr and storeCellArr indices follow one order.
 * Update routes clicks: each painted or erased cell is recorded by StoreCellEntry, scored by
 * CheckWrongCellEntries and checked by CheckForGameOver, whose full match starts the win sequence
 * that moves to the next level. ArrayWrite and ArrayRead save and replay a painted board through
 * text files on disk.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Hexagon;

public class HexGrid : MonoBehaviour {
	/// <summary>
	/// Set by the first instance to run Awake; a later instance leaves it unchanged.
	/// </summary>
	public static HexGrid inst;


	/// <summary>
	/// Picks which axial-to-position formula GenHexShape uses.
	/// </summary>
	public HexOrientation hexOrientation = HexOrientation.Flat;

	/// <summary>
	/// The larger of mapWidth and mapHeight is the board radius N used by every board walk;
	/// mapHeight alone also picks the board scale in GenerateBoard, and both size the editor gizmo.
	/// </summary>
	public int mapWidth; // optional bound 
	public int mapHeight; // optional bound

	/// <summary>
	/// Only Hexagon produces tiles in GenerateGrid.
	/// </summary>
	public MapShape mapShape = MapShape.Hexagon;

	/// <summary>
	/// Distance unit of the layout: with radius 1 and flat orientation, neighbouring rows of x sit
	/// 1.5 units apart.
	/// </summary>
	public float hexRadius = 1.0f;

	/// <summary>
	/// Instantiated as the first child of every tile; that child becomes the clickable cell.
	/// </summary>
	public GameObject hexPrefab;

	public float horizontalResolution = 1280;

	/// <summary>
	/// Tiles keyed by their CubeIndex string; filled by GenHexShape and emptied by ClearGrid.
	/// </summary>
	private Dictionary<string, Hexagon.Tile> grid = new Dictionary<string, Hexagon.Tile>();

	CubeIndex[] directions = new CubeIndex[] {
		new CubeIndex (+1, -1, +0),
		new CubeIndex (+1, +0, -1),
		new CubeIndex (+0, +1, -1),
		new CubeIndex (-1, +1, +0),
		new CubeIndex (-1, +0, +1),
		new CubeIndex (+0, -1, +1)
	};

	/// <summary>
	/// Returns the live dictionary itself, so callers see later rebuilds and can change its
	/// contents.
	/// </summary>
	public Dictionary<string, Hexagon.Tile> Tiles {
		get { return grid; }
	}

	/// <summary>
	/// Rebuilds the tiles and reloads the target codes for GameController.levelNo. The clear must
	/// come first because grid.Add in GenHexShape throws on a key already present. For any other
	/// map shape no tiles are built, but the level file is still read.
	/// </summary>
	public void GenerateGrid ()
	{
		ClearGrid ();

		switch (mapShape) {
		case MapShape.Hexagon:
			GenHexShape ();
			break;
		}

		ReadFile (GameController.levelNo);
	}
	/// <summary>
	/// Set while Update paints or erases a cell; Update ignores clicks while it is set.
	/// </summary>
	bool iscellPlaced;
	/// <summary>
	/// True after Eraser is picked; any colour pick clears it.
	/// </summary>
	bool isErase;
	/// <summary>
	/// Set by CheckForGameOver on a full match and cleared at the end of GameOverAnimation, so
	/// clicks are ignored during the win sequence.
	/// </summary>
	bool isGameOver;
	/// <summary>
	/// Sprite and code of the current palette choice; GenerateBoard resets them to White, code 4,
	/// and code 0 means erased.
	/// </summary>
	Sprite clrSprite;
	int clrCode;
	/// <summary>
	/// Board scale chosen in GenerateBoard, reused as the world scale of every painted sprite so it
	/// fits the scaled cells.
	/// </summary>
	Vector3 clrScale;
	/// <summary>
	/// Colour codes captured by ArrayWrite, indexed like intArr.
	/// </summary>
	int[,] arr;
	/// <summary>
	/// Target colour codes from the level file: array row r is board row x = r - N, column c is y -
	/// max(-N, -x-N). Its side equals the file's line count, so shorter rows keep trailing zeros.
	/// </summary>
	int[,] intArr;
	/// <summary>
	/// Player's current code per cell, indexed like intArr; it starts at zero, so target cells with
	/// code 0 count as matched with no input.
	/// </summary>
	int[,] storeCellArr;
	/// <summary>
	/// Resets the palette to White and the player's entries, then rebuilds the grid. With N = 7 the
	/// walk covers 15 rows of 8 to 15 cells, 169 in all.
	/// </summary>
	public void GenerateBoard ()
	{
		clrSprite = Resources.Load<Sprite> ("Cell/White");
		clrCode = 4;

		int N = Mathf.Max (mapWidth, mapHeight);
		// 2N+1 rows and at most 2N+1 cells per row, the width of the middle row x = 0.
		arr = new int[2 * N + 1, 2 * N + 1];
		storeCellArr = new int[2 * N + 1, 2 * N + 1];
		int myCount = 0;
		int count = 0;
		for (int x = -N; x <= N; x++) {
			count = 0;
			int y1 = Mathf.Max (-N, -x - N);
			int y2 = Mathf.Min (N, -x + N);
			for (int y = y1; y <= y2; y++) {
				// Writes zero over each board position, clearing entries from the previous level.
				storeCellArr [myCount, count] = 0;
				count++;
			}
			myCount++;
		}
		// Tiles are placed by world position and then parented, which keeps world position, so the
		// grid sits at the origin with scale 1 while they are built; the move and scale afterwards
		// carry every tile along.
		transform.localPosition = new Vector3 (0, 0, 0);
		transform.localScale = new Vector3 (1f, 1f, 1);
		GenerateGrid ();
		transform.localPosition = new Vector3 (3, 0, 0);

		// Other heights keep scale 1 and leave clrScale at its previous value.
		switch(mapHeight){

		case 7:
			clrScale = new Vector3 (0.6f, 0.6f, 1);
			transform.localScale = clrScale;
			break;
		case 8:
			clrScale = new Vector3 (0.55f, 0.55f, 1);
			transform.localScale = clrScale;

			break;
		case 9:
			clrScale = new Vector3 (0.5f, 0.5f, 1);
			transform.localScale = clrScale;

			break;
		}

	}

	/// <summary>
	/// DestroyImmediate removes tiles at once rather than at frame end, so a rebuild in the same
	/// frame reuses the Hex[x,y] names without GameObject.Find reaching the old objects.
	/// </summary>
	public void ClearGrid ()
	{
		foreach (KeyValuePair<string, Hexagon.Tile> tile in grid) {
			DestroyImmediate (tile.Value.gameObject);
		}

		grid.Clear ();
	}

	// write into text file
	public void ArrayWrite (int no)
	{
		// Saves the player's current board: one line per row x, each cell's selectedClrCode joined
		// by commas with none after the last, the layout ReadFile and ArrayRead parse. The path is
		// relative to the working directory, and the file is overwritten rather than appended.
		int myCount = 0;
		int count = 0;
		int listCount = 0;

		int N = Mathf.Max (mapWidth, mapHeight);
		StreamWriter writer = new StreamWriter ("Assets/Resources/TextFiles/" + folderName + "/" + no + ".txt", false);
		string writerStr = string.Empty;

		for (int x = -N; x <= N; x++) {
			count = 0;
			int y1 = Mathf.Max (-N, -x - N);
			int y2 = Mathf.Min (N, -x + N);
			for (int y = y1; y <= y2; y++) {
				string hexStr = "Hex[" + x.ToString () + "," + y.ToString () + "]";
				string cellStr = "Cell " + listCount.ToString ();

				// Each hex is found by name and its cell by the running listCount, matching the
				// Cell numbering from GenHexShape.
				arr [myCount, count] = GameObject.Find (hexStr).transform.FindChild (cellStr).gameObject.GetComponent<Cell> ().selectedClrCode;
				if (y == y2) {
					writerStr += arr [myCount, count].ToString () + string.Empty;
				} else {
					writerStr += arr [myCount, count].ToString () + ",";
				}
				listCount++;
				count++;
			}
			myCount++;
			writer.WriteLine (writerStr);
			writerStr = string.Empty;

		}
		writer.Close ();
	}
	// to read the stored entries from text file
	[SerializeField] public int fileNo;

	/// <summary>
	/// Subfolder used by ArrayWrite and ArrayRead; ReadFile uses GameController.mainLevel instead.
	/// </summary>
	public string folderName;

	/// <summary>
	/// Paints every cell from a saved file by copying clrImg with the sprite for each code, and
	/// sets each cell's selectedClrCode. The first pass only counts lines to size intArr; count
	/// ends as the last line's length and is only printed.
	/// </summary>
	public void ArrayRead (int no)
	{
		int myCount = 0;
		int count = 0;
		string line;
		StreamReader reader = new StreamReader ("Assets/Resources/TextFiles/" + folderName + "/" + no + ".txt");
		while ((line = reader.ReadLine ()) != null) {
			count = line.Split (',').Length;
			myCount++;
		}
		reader.Close ();

		// clrImg serves as a template: its sprite is overwritten per value below before each copy,
		// and its scale set to clrScale so copies match the board.
		clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/CellBg");
		clrImg.GetComponent<SpriteRenderer> ().sortingOrder = 2;
		clrImg.transform.localScale = clrScale;

		print (myCount + ".................." + count);
		intArr = new int[myCount, myCount];
		myCount = 0;
		int listCount = 0;
		// Row and column walking starts from -N, so the file is laid out as this board.
		int N = Mathf.Max (mapWidth, mapHeight);
		int xUp = -N;

		reader = new StreamReader ("Assets/Resources/TextFiles/" + folderName + "/" + no + ".txt");

		while ((line = reader.ReadLine ()) != null) {
			int yUp;


			if (xUp <= 0) {
				// Matches the lower bound max(-N, -x-N) used when the board is built: with N = 7,
				// row -3 starts at y = -4, and rows with x > 0 start at -7.
				yUp = -N - xUp;
			} else {
				yUp = -N;
			}

			// Every field must parse as an integer; an empty field makes int.Parse throw.
			int[] values = line.Split (',').Select (int.Parse).ToArray ();
			print (values.Length);


			for (int i = 0; i < values.Length; i++) {
				Vector2 final = new Vector2 (GameObject.Find ("Hex[" + xUp.ToString () + "," + yUp.ToString () + "]").transform.FindChild ("Cell " + listCount).gameObject.transform.position.x, GameObject.Find ("Hex[" + xUp.ToString () + "," + yUp.ToString () + "]").transform.FindChild ("Cell " + listCount).gameObject.transform.position.y);
				intArr [myCount, i] = values [i];

				// Codes 1 to 24 use the same sprite table as the palette in Update; 0 or any other
				// value yields a copy with no sprite.
				switch (intArr [myCount, i]) {
				case 1:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Black");
					break;
				case 2:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Gray");
					break;
				case 3:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/LightGray");
					break;
				case 4:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/White");
					break;
				case 5:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Turquoise");
					break;
				case 6:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Mint");
					break;
				case 7:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Brown");
					break;
				case 8:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Cream");
					break;
				case 9:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/SkinCream");
					break;
				case 10:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Pink");
					break;
				case 11:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/LightPink");
					break;
				case 12:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/BabyPink");
					break;
				case 13:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/DarkGreen");
					break;
				case 14:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Green");
					break;
				case 15:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/LightGreen");
					break;
				case 16:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Blue");
					break;
				case 17:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/LightBlue");
					break;
				case 18:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/SkyBlue");
					break;
				case 19:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Red");
					break;
				case 20:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Pitch");
					break;
				case 21:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Orange");
					break;
				case 22:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Purple");
					break;
				case 23:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/LightPurple");
					break;
				case 24:
					clrImg.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Cell/Yellow");
					break;
				default:
					clrImg.GetComponent<SpriteRenderer> ().sprite = null;
					break;
				}

				// The copy takes the template's current sprite and scale, then keeps its world
				// transform when parented to the cell.
				GameObject newGroup = Instantiate (clrImg, final, Quaternion.identity);

				if (GameController.mainLevel == "Level1") {
					newGroup.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));

				}
				if (GameController.mainLevel == "Level2") {
					newGroup.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 30));

				}
				newGroup.transform.parent = GameObject.Find ("Hex[" + xUp.ToString () + "," + yUp.ToString () + "]").transform.FindChild ("Cell " + listCount).gameObject.transform;
				// Storing the loaded code on the cell lets a later ArrayWrite save it.
				GameObject.Find ("Hex[" + xUp.ToString () + "," + yUp.ToString () + "]").transform.FindChild ("Cell " + listCount).GetComponent<Cell> ().selectedClrCode = intArr [myCount, i];
				newGroup.name = "Cell [" + xUp + "," + yUp + "]";
				listCount++;
				yUp++;
			}
			xUp++;
			myCount++;
		}
		reader.Close ();

	}

	void Awake ()
	{
		if (!inst) {
			inst = this;
		}
	}

	/// <summary>
	/// Caches the three components on the object named GameController; Update and GameOverAnimation
	/// rely on them.
	/// </summary>
	void Start() {
		gameControllerObj = GameObject.Find ("GameController").GetComponent<GameController>();
		audioManagerObj = GameObject.Find ("GameController").GetComponent<AudioManager>();
		adManagerObj = GameObject.Find ("GameController").GetComponent<AdManager>();

	}

	/// <summary>
	/// Template for ArrayRead's painted copies; its sprite, sorting order and scale are changed in
	/// place.
	/// </summary>
	[SerializeField] GameObject clrImg;
	/// <summary>
	/// Prefab spawned for three seconds on a win.
	/// </summary>
	public GameObject ps;
	GameController gameControllerObj;
	AudioManager audioManagerObj;
	AdManager adManagerObj;
	/// <summary>
	/// Handles a press from a beginning touch or a mouse click. The ray has zero direction, so it
	/// acts as a point test returning a collider under the pressed spot.
	/// </summary>
	void Update ()
	{
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown (0)) {

			Vector3 mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			RaycastHit2D rayHit = Physics2D.Raycast (mousePosition, Vector2.zero);

			if (rayHit.collider != null && !iscellPlaced && !isGameOver) {

				// Palette and button colliders are matched by object name; cell colliders are
				// named Cell k, match no case and fall through to the tag check below.
				switch (rayHit.collider.name) {
				case "Black":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 1;
					clrSprite = Resources.Load<Sprite> ("Cell/Black");
					break;
				case "Gray":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 2;
					clrSprite = Resources.Load<Sprite> ("Cell/Gray");
					break;
				case "LightGray":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 3;
					clrSprite = Resources.Load<Sprite> ("Cell/LightGray");
					break;
				case "White":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 4;
					clrSprite = Resources.Load<Sprite> ("Cell/White");
					break;
				case "Turquoise":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 5;
					clrSprite = Resources.Load<Sprite> ("Cell/Turquoise");
					break;
				case "Mint":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 6;
					clrSprite = Resources.Load<Sprite> ("Cell/Mint");
					break;
				case "Brown":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 7;
					clrSprite = Resources.Load<Sprite> ("Cell/Brown");
					break;
				case "Cream":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 8;
					clrSprite = Resources.Load<Sprite> ("Cell/Cream");
					break;
				case "SkinCream":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 9;
					clrSprite = Resources.Load<Sprite> ("Cell/SkinCream");
					break;
				case "Pink":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 10;
					clrSprite = Resources.Load<Sprite> ("Cell/Pink");
					break;
				case "LightPink":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 11;
					clrSprite = Resources.Load<Sprite> ("Cell/LightPink");
					break;
				case "BabyPink":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 12;
					clrSprite = Resources.Load<Sprite> ("Cell/BabyPink");
					break;
				case "DarkGreen":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 13;
					clrSprite = Resources.Load<Sprite> ("Cell/DarkGreen");
					break;
				case "Green":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 14;
					clrSprite = Resources.Load<Sprite> ("Cell/Green");
					break;
				case "LightGreen":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 15;
					clrSprite = Resources.Load<Sprite> ("Cell/LightGreen");
					break;
				case "Blue":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 16;
					clrSprite = Resources.Load<Sprite> ("Cell/Blue");
					break;
				case "LightBlue":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 17;
					clrSprite = Resources.Load<Sprite> ("Cell/LightBlue");
					break;
				case "SkyBlue":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 18;
					clrSprite = Resources.Load<Sprite> ("Cell/SkyBlue");
					break;
				case "Red":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 19;
					clrSprite = Resources.Load<Sprite> ("Cell/Red");
					break;
				case "Pitch":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 20;
					clrSprite = Resources.Load<Sprite> ("Cell/Pitch");
					break;
				case "Orange":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 21;
					clrSprite = Resources.Load<Sprite> ("Cell/Orange");
					break;
				case "Purple":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 22;
					clrSprite = Resources.Load<Sprite> ("Cell/Purple");
					break;
				case "LightPurple":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 23;
					clrSprite = Resources.Load<Sprite> ("Cell/LightPurple");
					break;
				case "Yellow":
					audioManagerObj.BtnClick ();
					isErase = false;
					clrCode = 24;
					clrSprite = Resources.Load<Sprite> ("Cell/Yellow");
					break;
				// Eraser keeps the current sprite; only isErase and code 0 change what a cell
				// click does.
				case "Eraser":
					audioManagerObj.BtnClick ();
					clrCode = 0;
					isErase = true;
					break;
				// GenerateBoard clears the grid again through GenerateGrid, wiping all entries and
				// reloading the level file.
				case "RefreshBtn":
					audioManagerObj.BtnClick ();
					ClearGrid ();
					GenerateBoard ();
					break;	
				// Builds the level list for the current main level, swaps canvases and resets the
				// board behind them.
				case "ListBtn":
					audioManagerObj.BtnClick ();
					gameControllerObj.levelCanvas.transform.FindChild ("Panel").GetComponent<ScrollRectSnap> ().GenerateList (GameController.mainLevel);
					gameControllerObj.levelCanvas.SetActive (true);
					gameControllerObj.playingCanvas.SetActive (false);
					gameControllerObj.playingScreen.SetActive (false);
					ClearGrid ();
					ClearGrid ();
					GenerateBoard ();
					break;
				case "Home":
					audioManagerObj.BtnClick ();
					gameControllerObj.RestartGame ();
					break;
				}

				if (rayHit.collider.tag == "Cell") {
					iscellPlaced = true;
					// Erasing removes the painted sprite child and records code 0; an empty cell
					// is left as it is and nothing is scored.
					if (isErase) {
						if (rayHit.collider.gameObject.transform.childCount != 0) {
							Destroy (rayHit.collider.gameObject.transform.GetChild (0).gameObject);
							rayHit.collider.gameObject.GetComponent<Cell> ().selectedClrCode = clrCode;
							StoreCellEntry (rayHit.collider.gameObject.name);
							CheckForGameOver ();
						}
						iscellPlaced = false;
						return;
					}
					// Temporary template carrying the chosen sprite; it is copied once and
					// destroyed after the copy is parented.
					GameObject cell = new GameObject ();
					cell.AddComponent<SpriteRenderer> ().sprite = clrSprite;
					cell.GetComponent<SpriteRenderer> ().sortingOrder = 2;
					Vector2 final = new Vector2 (rayHit.collider.gameObject.transform.position.x, rayHit.collider.gameObject.transform.position.y);
					// Any earlier paint is removed so the cell shows only the new colour.
					if (rayHit.collider.gameObject.transform.childCount != 0) {
						Destroy (rayHit.collider.gameObject.transform.GetChild (0).gameObject);
					}
					cell.transform.localScale = Vector3.one;

					GameObject newGroup = Instantiate (cell, final, Quaternion.identity);

					if (GameController.mainLevel == "Level1") {
						newGroup.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));

					}
					if (GameController.mainLevel == "Level2") {
						newGroup.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 30));

					}
					// Set before parenting, and parenting keeps world scale, so the painted
					// sprite's world scale equals the board scale.
					newGroup.transform.localScale = clrScale;
					newGroup.transform.parent = rayHit.collider.gameObject.transform;
					newGroup.name = clrSprite.name;
					rayHit.collider.gameObject.GetComponent<Cell> ().selectedClrCode = clrCode;
					StoreCellEntry (rayHit.collider.gameObject.name);
					CheckForGameOver ();
					Destroy (cell);
					iscellPlaced = false;

				}
			}
		}
	}

	/// <summary>
	/// Finds the storeCellArr slot for cell name s by repeating the board walk, then copies that
	/// cell's code and plays the right or wrong sound. With N = 7, row x = -7 holds Cell 0 to Cell
	/// 7, so Cell 8 is the first cell of row x = -6, Hex[-6,-1], stored at [1,0].
	/// </summary>
	void StoreCellEntry(string s) {
		int myCount = 0;
		int count = 0;
		int listCount = 0;
		int N = Mathf.Max(mapWidth, mapHeight);

		for (int x = -N; x <= N; x++)
		{
			count = 0;
			int y1 = Mathf.Max(-N, -x - N);
			int y2 = Mathf.Min(N, -x + N);
			for (int y = y1; y <= y2; y++)
			{
				string hexStr = "Hex[" + x.ToString() + "," + y.ToString() + "]";
				// listCount runs across all rows, like ct in GenHexShape, while count restarts on
				// each row.
				string cellStr = "Cell " + listCount.ToString();
				if (s == cellStr) {
					storeCellArr [myCount, count] = GameObject.Find (hexStr).transform.FindChild(cellStr).gameObject.GetComponent<Cell>().selectedClrCode;
					CheckWrongCellEntries (myCount, count);
				}
				listCount++;
				count++;
			}
			myCount++;
		}

	}

	/// <summary>
	/// x and y are array row and column, not hex coordinates; the sound reflects only this one cell
	/// against the target.
	/// </summary>
	void CheckWrongCellEntries(int x,int y) {
		if (intArr [x, y] != storeCellArr [x, y]) {
			audioManagerObj.WrongClickSound ();
		} else {
			audioManagerObj.RightClickSound ();
		}
	}

	/// <summary>
	/// Loads the target codes for level no from Resources under TextFiles/&lt;mainLevel&gt;,
	/// reading the bytes twice: once to count lines and size intArr, once to parse each line into
	/// its row. Lines must not be blank and every field must be an integer, since each line is
	/// split and parsed in full.
	/// </summary>
	void ReadFile(int no) {
		int myCount = 0;
		int count = 0;
		string line;
		TextAsset textAsset = Resources.Load<TextAsset>("TextFiles/" + GameController.mainLevel + "/" + no);
		StreamReader reader = null;
		if (textAsset != null)
		{
			reader = new StreamReader(new MemoryStream(textAsset.bytes));
		}
		while ((line = reader.ReadLine()) != null) {
			count = line.Split (',').Length;
			myCount++;
		}
		reader.Close ();
		intArr = new int[myCount,myCount];
		myCount = 0;
		if (textAsset != null)
		{
			reader = new StreamReader(new MemoryStream(textAsset.bytes));
		}
		while ((line = reader.ReadLine()) != null) {
			int[] values = line.Split (',').Select (int.Parse).ToArray ();
			for (int i = 0; i < values.Length; i++) {
				intArr [myCount, i] = values [i];
			}
			myCount++;
		}
		reader.Close ();
	}

	/// <summary>
	/// Compares every board position of target and entries, and the first mismatch ends the check.
	/// Positions past a row's length are never compared, so the zero padding in intArr does not
	/// matter.
	/// </summary>
	void CheckForGameOver(){
		isGameOver = true;
		int myCount = 0;
		int count = 0;
		int N = Mathf.Max (mapWidth, mapHeight);
		for (int x = -N; x <= N; x++) {
			count = 0;
			int y1 = Mathf.Max (-N, -x - N);
			int y2 = Mathf.Min (N, -x + N);
			for (int y = y1; y <= y2; y++) {
				if (intArr[myCount,count] != storeCellArr[myCount,count] )
				{
					isGameOver = false;
					return;
				}
				count++;
			}
			myCount++;

		}
		if (isGameOver) {
			GameOver ();
		}
	}

	/// <summary>
	/// Runs as a coroutine so the waits do not block the frame.
	/// </summary>
	private void GameOver() {
		StartCoroutine (GameOverAnimation ());

	}

	/// <summary>
	/// Plays the win effects, marks the level done and moves on after four seconds in all. The
	/// PlayerPrefs key joins main level and level number, for example Level1_5. Past the last
	/// level, levelNo wraps to 1: with totalLevel 20, level 20 is followed by level 1.
	/// </summary>
	IEnumerator GameOverAnimation() {
		audioManagerObj.GameOverSound ();
		GameObject myNewPrtcl = Instantiate (ps);
		yield return new WaitForSeconds (3);
		Destroy (myNewPrtcl);
		// At a count of 3 or more an interstitial is shown and the counter goes back to 0.
		if (GameController.adPlayCount >= 3) {
			GameController.adPlayCount = 0;
			adManagerObj.ShowInterstialAd ();
		}

		PlayerPrefs.SetInt (GameController.mainLevel + "_" + GameController.levelNo, 1);	
		if (GameController.levelNo == ScrollRectSnap.totalLevel) {
			GameController.levelNo = 1;
		} else {
			GameController.levelNo = GameController.levelNo + 1;
		}

		yield return new WaitForSeconds (1);
		gameControllerObj.SelectSubLevel (GameController.levelNo);
		// Input is enabled again only after the next level has been selected.
		isGameOver = false;

	}
	/// <summary>
	/// Creates one tile per board position and numbers their cells Cell 0 upward in walk order, the
	/// order StoreCellEntry and ArrayWrite rely on. With hexRadius 1 and flat orientation, hex
	/// (2,-1) lands at (3, 0), since sqrt3 * (-1 + 2/2) = 0.
	/// </summary>
	void GenHexShape ()
	{
		Tile tile;

		Vector3 tilePos = Vector3.zero;

		int N = Mathf.Max (mapWidth, mapHeight);
		int ct = 0;

		for (int x = -N; x <= N; x++) {
			int y1 = Mathf.Max (-N, -x - N);
			int y2 = Mathf.Min (N, -x + N);
			for (int y = y1; y <= y2; y++) {

				switch (hexOrientation) {
				case HexOrientation.Flat:
					tilePos.x = hexRadius * 3.0f / 2.0f * x;
					tilePos.y = hexRadius * (Mathf.Sqrt (3) * (y + x / 2.0f));

					break;
				case HexOrientation.Pointy:
					tilePos.x = hexRadius * (Mathf.Sqrt (3) * (x + y / 2.0f));
					tilePos.y = hexRadius * 3.0f / 2.0f * y;

					break;
				}

				tile = CreateHexGO (tilePos, "Hex[" + x + "," + y + "]");
				tile.index = new CubeIndex (x, y, 0);
				// Child 0 is the hexPrefab copy from CreateHexGO; it becomes the clickable cell,
				// with a trigger collider for the raycast in Update.
				tile.transform.GetChild (0).tag = "Cell";
				tile.transform.GetChild (0).name = "Cell " + ct;
				Collider2D col = tile.transform.GetChild (0).gameObject.AddComponent<BoxCollider2D> ();
				col.isTrigger = true;
				grid.Add (tile.index.ToString (), tile);
				ct++;

			}
		}
	}

	/// <summary>
	/// The prefab copy becomes the tile's first child. Position is set before parenting so the tile
	/// keeps that world position; Level2 turns the tile 30 degrees about z, while other level names
	/// leave it unrotated.
	/// </summary>
	Tile CreateHexGO (Vector3 position, string name)
	{
		GameObject hexagon = new GameObject (name, typeof(Hexagon.Tile));
		Instantiate (hexPrefab, hexagon.transform);

		if (GameController.mainLevel == "Level1") {
			hexagon.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));

		}
		if (GameController.mainLevel == "Level2") {
			hexagon.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 30));

		}
			
		hexagon.transform.position = position;
		hexagon.transform.parent = transform;
		return hexagon.GetComponent<Tile> ();
	}
	/// <summary>
	/// Draws a mapWidth by mapHeight box at the grid position in the Scene view.
	/// </summary>
	void OnDrawGizmos ()
	{
		Gizmos.DrawWireCube (this.transform.position, new Vector2 (mapWidth, mapHeight));
	}
}
