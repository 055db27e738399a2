using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level list of a picture set: one button per pattern file TextFiles/SET/1, 2, 3 ... under
/// Resources, counted until the first missing one.
/// </summary>
public class ScrollRectSnap : MonoBehaviour {

    public static int totalLevel;
    public GameObject levelBtnPrefab;

    public void GenerateList(string mainLevel)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        totalLevel = 0;
        while (Resources.Load<TextAsset>("TextFiles/" + mainLevel + "/" + (totalLevel + 1)) != null)
        {
            totalLevel++;
            int no = totalLevel;
            GameObject btn = Instantiate(levelBtnPrefab, transform);
            btn.name = no.ToString();
            // A level is marked done under the key GameOverAnimation stores, such as "Level1_5".
            btn.transform.FindChild("Tick").gameObject.SetActive(PlayerPrefs.GetInt(mainLevel + "_" + no) == 1);
            btn.GetComponent<Button>().onClick.AddListener(() => GameObject.Find("GameController").GetComponent<GameController>().SelectSubLevel(no));
        }
    }
}
