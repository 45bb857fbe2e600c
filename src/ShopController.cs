/*
 * Runs a skin shop that shows one skin at a time on a single button and uses the saved high score
 * as currency. The previous and next handlers move a wrapping index and raise isSetSprite. Update
 * consumes that flag to choose the unlocked or locked sprite and rewire the button's click
 * listeners. A rewarded ad callback sets Unlock, which Update saves under the sprite's name in
 * PlayerPrefs before the refresh. Clicking an unlocked skin stores it as selected in
 * DatabaseController and GV, then loads the GamePlay scene.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ShopController : MonoBehaviour {

    public Sprite[] unlockSprites;
    public Sprite[] lockSprites;
    public GameObject buttonPrefab;
	
	/// <summary>
	/// Prices by skin index, in the same "C" units shown for the high score; index 0 is free.
	/// </summary>
	private int[] itemPriceValues = new int[] {0,1,200,300,400,500,600,700,800,900,1000};
    private bool[] itemUnlockStatus;
    public Text scoreTxt;
    int curSelectedIdx;
    public GameObject itemBtn;
    bool isCanBuy;
    /// <summary>
    /// Refresh request raised by navigation or the ad callback, and cleared by Update once the
    /// button has been rebuilt.
    /// </summary>
    [HideInInspector]
    public bool isSetSprite;

    [HideInInspector]
    public bool Unlock;
	
	void Start ()
    {
        itemUnlockStatus = DatabaseController.instance.itemUnlockStatus;      
        scoreTxt.text = DatabaseController.instance.highScore.ToString() + "C";
		itemBtn.GetComponentInChildren<Text>().text = itemPriceValues[curSelectedIdx] + "C";
		// The listener is keyed by this button's SDKUI type, so OnAdClosed only gets results
		// dispatched under that key; OnDestroy removes the same key.
		SDKEventDispatcher.Instance.AddEventListener((ushort)itemBtn.GetComponent<SDKUI>().m_BtnType, OnAdClosed);
	}

    void OnDestroy()
    {
        SDKEventDispatcher.Instance.RemoveEventListener((ushort)itemBtn.GetComponent<SDKUI>().m_BtnType, OnAdClosed);
    }

    /// <summary>
    /// A sponsored video watched to the end unlocks the selected skin for good.
    /// </summary>
    void OnAdClosed(object watched)
    {
        if ((bool)watched)
        {
            Unlock = true;
            isSetSprite = true;
        }
    }

    void Update()
    {
        // This runs before the refresh below, so when OnAdClosed sets both flags, the new
        // PlayerPrefs key is already written when the skin is rechecked in the same frame.
        if(Unlock)
        {
            Unlock = false;
            PlayerPrefs.SetInt(unlockSprites[curSelectedIdx].name, 1);
            PlayerPrefs.Save();
        }

        if (isSetSprite)
        {
            Button button = itemBtn.GetComponent<Button>();

            // A skin can be bought if an ad unlocked it or its price is within the high score. For
            // example, price 200 with a high score of 150 stays locked unless its key is 1.
            if(PlayerPrefs.GetInt(unlockSprites[curSelectedIdx].name) == 1)
            {
                isCanBuy = true;
            }
            else
            {
                if (itemPriceValues[curSelectedIdx] > DatabaseController.instance.highScore)
                {
                    isCanBuy = false;
                }
                else
                {
                    isCanBuy = true;
                }
            }

           

            if (isCanBuy)
            {
                itemBtn.GetComponent<Image>().sprite = unlockSprites[curSelectedIdx];
                // Clearing first stops listeners from piling up, since the button is rewired on
                // every refresh.
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => OnShopItemClicked());
            }
            else
            {
                itemBtn.GetComponent<Image>().sprite = lockSprites[curSelectedIdx];
                button.onClick.RemoveAllListeners();

				button.onClick.AddListener(() => OnShopItemClicked());
				
				// A locked button also fires the SDKUI click, alongside the message from
				// OnShopItemClicked.
				button.onClick.AddListener(() => itemBtn.GetComponent<SDKUI>().Click());
            }

            isSetSprite = false;
        }

    }

    public void OnShopItemClicked()
    {
        // The sprite last set by Update decides the branch, so a click follows whatever state was
        // last drawn.
        if (itemBtn.GetComponent<Image>().sprite == unlockSprites[curSelectedIdx])
        {

            itemUnlockStatus[curSelectedIdx] = true;
            // Takes the skin name from the sprite of the object the event system reports as
            // currently selected.
            DatabaseController.instance.SelectedSpriteName = EventSystem.current.currentSelectedGameObject.GetComponent<Image>().sprite.name;

            GV.Instance.SelectedSpriteName = DatabaseController.instance.SelectedSpriteName;

            DatabaseController.instance.itemUnlockStatus = itemUnlockStatus;

            // timeScale carries across scene loads, so a paused value of 0 is reset to 1 before
            // GamePlay loads.
            if (Time.timeScale == 0)
                Time.timeScale = 1;

            SceneManager.LoadScene("GamePlay");

        }
        else if (itemBtn.GetComponent<Image>().sprite == lockSprites[curSelectedIdx])
        {
            // show buy can unlock
            Text buyText = Resources.Load("Msg", typeof(Text)) as Text;
            // Spawns the Msg prefab from Resources under the first Canvas found in the scene.
            Instantiate(buyText, FindObjectOfType<Canvas>().transform);
            buyText.transform.SetAsLastSibling();
        }     
    }

    public void OnPrevBtnClick()
    {
        // Wraps from the first skin to the last; with 10 sprites, index 0 becomes 9.
        if(curSelectedIdx == 0)
        {
            curSelectedIdx = unlockSprites.Length-1;
        }
        else
        {
            curSelectedIdx--;
        }

        if (itemPriceValues[curSelectedIdx] <= DatabaseController.instance.highScore)
        {
            isCanBuy = true;
        }
        else
        if(PlayerPrefs.GetInt(unlockSprites[curSelectedIdx].name) == 1)
            {
            isCanBuy = true;
        }
        else
        {
            isCanBuy = false;
        }

        itemBtn.GetComponentInChildren<Text>().text = itemPriceValues[curSelectedIdx] + "C";
		
		// Child 1 holds the name label, while the price went to the first Text found among the
		// children.
		itemBtn.transform.GetChild(1).GetComponent<Text>().text = unlockSprites[curSelectedIdx].name.ToUpper();
		
        // Update redraws the button on the next frame once this flag is raised.
        isSetSprite = true;
    }

    public void OnNextBtnClick()
    {
        // Wraps from the last skin back to index 0.
        if (curSelectedIdx == unlockSprites.Length-1)
        {
            curSelectedIdx = 0;
        }
        else
        {
            curSelectedIdx++;
        }
        if (itemPriceValues[curSelectedIdx] <= DatabaseController.instance.highScore)
        {
            isCanBuy = true;
        }
        else
        if (PlayerPrefs.GetInt(unlockSprites[curSelectedIdx].name) == 1)
        {
            isCanBuy = true;
        }
        else
        {
            isCanBuy = false;
        }

        itemBtn.GetComponentInChildren<Text>().text = itemPriceValues[curSelectedIdx] + "C";
		
		itemBtn.transform.GetChild(1).GetComponent<Text>().text = unlockSprites[curSelectedIdx].name.ToUpper();
		
        isSetSprite = true;

    }

    public void OnHomeBtnClick()
    {
        SceneManager.LoadScene("GameMenu");
    }

}
