/*
 * Drives the menu flow by toggling canvases. The start screen leads to a main-level choice, that
 * leads to a sub-level board, and restarting reloads scene 0. The static levelNo and mainLevel
 * fields hold the current choice. mainLevel sets the board's hex orientation and the folder for
 * the reference sprite. Ads come from the AdManager found at Start: the banner is hidden when play
 * begins, and an interstitial may show on restart. adPlayCount counts sub-level starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

    public GameObject startCanvas, levelCanvas, playingCanvas, moreGamePanel;
    public GameObject playingScreen, referenceImg;

    public static int levelNo;
    public static string mainLevel;

    Transform gridObj;
    AdManager adManagerObj;
    public static int adPlayCount;


    void Start()
    {
        // Needs an object named "GameController" with an AdManager. If Find returns null,
        // GetComponent throws here.
        adManagerObj = GameObject.Find("GameController").GetComponent<AdManager>();
        startCanvas.SetActive(true);
        levelCanvas.SetActive(false);
        playingCanvas.SetActive(false);
        playingScreen.SetActive(false);
        moreGamePanel.SetActive(false);

        // Although static, the count starts over each time this component starts.
        adPlayCount = 0;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // On Android the back key reports as Escape, so back quits the app from any screen.
            Application.Quit();
        }
    }

    public void SelectMainLevel(string mainLevelName)
    {
        levelCanvas.SetActive(true);
        startCanvas.SetActive(false);
        mainLevel = mainLevelName;

        // Names other than "Level1" and "Level2" leave the board's orientation as it was.
        if (mainLevel == "Level1")
        {
            playingScreen.transform.FindChild("Board").GetComponent<HexGrid>().hexOrientation = HexOrientation.Pointy;
        }
        if (mainLevel == "Level2")
        {
            playingScreen.transform.FindChild("Board").GetComponent<HexGrid>().hexOrientation = HexOrientation.Flat;
        }
    }

    public void SelectSubLevel(int num)
    {
        adPlayCount++;

        levelNo = num;
        levelCanvas.SetActive(false);
        playingCanvas.SetActive(true);
        playingScreen.SetActive(true);
        try
        {
            Debug.Log("hide ads");
            // Any exception from hiding, such as a banner not yet created, is only logged, so the
            // board is still generated.
            adManagerObj.bannerView.Hide();
        }
        catch(System.Exception e)
        {
            Debug.Log("hide ad exception " + e.ToString());
        }
        

        // The sprite path is the main level plus the number. For example, "Level1" and 3 give
        // "Level1/3" under Resources, and a missing sprite leaves null.
        referenceImg.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(mainLevel + "/" + num);
        playingScreen.transform.FindChild("Board").GetComponent<HexGrid>().GenerateBoard();
    }

    public void RestartGame()
    {
        // The int overload excludes the max, so r is 0 to 9. Values 0 to 7 pass, which is 8 of 10,
        // about an 80% chance of an interstitial.
        int r = Random.Range(0, 10);
        if (r <= 7)
        {
            adManagerObj.ShowInterstialAd();
        }
        adManagerObj.bannerView.Destroy();
        SceneManager.LoadScene(0);
    }

    public void RateUs()
    {
        // Builds the store page link from the running app's identifier.
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void MoreGame()
    {
        moreGamePanel.SetActive(true);
    }

    public void CloseMoreGamePanel()
    {
        moreGamePanel.SetActive(false);
    }

    public void OpenGame(string gameName)
    {
        // Unknown names fall to default and open nothing.
        switch (gameName)
        {
            case "KidsPuzzle":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.kidsfunpuzzle");
                break;
            case "ZigZag":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.ObviTix.ZigZagBowling");
                break;
            case "HexagonBee":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.hexagonbee");
                break;
            case "SOS":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.sosglow");
                break;
            case "MemoryMatch":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.kidsmemorymatchpuzzle");
                break;
            case "Shisima":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.threeinarow");
                break;
            case "BubbleStriker":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.bubblestriker");
                break;
            case "Mosaic":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvitix.mosaickidspuzzle");
                break;
           
            default:
                break;
        }
    }
}
