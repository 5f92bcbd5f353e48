/*
 * Background picker. Awake fills the scroll content with one entry per background sprite, and
 * Update restyles the choose button and texts every frame for the page UISR is showing. Each page
 * is the current background, an unlocked one (its "Scene"+id PlayerPrefs key exists) or a locked
 * one. Choose starts a game on the current background, selects an unlocked one, and ignores a
 * locked one.
 */
using UnityEngine;
using UnityEngine.UI;
public class SceneSkinCtrl : SceneCtrl
{


	public UIScrollRect UISR;
    public Text TSceneName;
	public Text TSceneTip;
	public Text TChoose;
    public Sprite[] ShowImg;
    public Image Btn_choose;

    public Transform Content;

    public Transform ContentChild;

	/// <summary>
	/// Translated once in Awake so Update does not translate every frame.
	/// </summary>
	string[] LanguageContent = new string[2];
	void Awake()
	{
		for (int i = 0; i < GameManager.instance.BGsp.Length; i++)
		{
			Transform item = Instantiate(ContentChild, Vector3.zero, Quaternion.identity);
			item.parent = Content;
			item.gameObject.SetActive(true);
		}


        LanguageContent[0] = LanguageManager.Translate("选择");
        LanguageContent[1] = LanguageManager.Translate("收集{0}颗篮球解锁");
	}

    /// <summary>
    /// The page index also serves as the background id for GameManager.CurrentSceneID, the
    /// PlayerPrefs key and the name table.
    /// </summary>
    public int ChooseID
    {
        get {
            return UISR.ChoosePage;
        }
    }
    void Update()
    {
        if (GameManager.instance.CurrentSceneID == ChooseID)
        {
            Btn_choose.sprite = ShowImg[1];
			Btn_choose.color = Color.white;
			TChoose.text =string.Empty;
			TSceneTip.text =string.Empty;
        }
        else if (PlayerPrefs.HasKey("Scene" + ChooseID))
        {
            Btn_choose.sprite = ShowImg[0];
			Btn_choose.color = Color.white;
			TChoose.color = Color.white;
			TChoose.text =LanguageContent[0];
			TSceneTip.text =string.Empty;
        }
        else
        {
            Btn_choose.sprite = ShowImg[0];   
			Btn_choose.color = new Color32 (100,100,100,255);
			TChoose.color = new Color32 (100,100,100,255);
			TChoose.text =LanguageContent[0];
			// The unlock requirement grows by 5 per page; e.g. page 3 shows the tip with 15.
			TSceneTip.text =string.Format(LanguageContent[1],ChooseID*5);
        }
		TSceneName.text =GameDataManager.SceneName[ChooseID];
    }

   
    public void Home()
    {
        AudioManager.Play(14, false);
        GameManager.instance.ChangeTo(GameManager.SceneName.Home);
    }

    public void Choose()
    {
        if (GameManager.instance.CurrentSceneID == ChooseID)
        {
            GameManager.instance.ChangeTo(GameManager.SceneName.Game);
            
        }
        else if (PlayerPrefs.HasKey("Scene" + ChooseID))
        {
            AudioManager.Play(14, false);
            GameManager.instance.CurrentSceneID = ChooseID;
        }
    }
}
