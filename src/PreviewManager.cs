/*
 * Carousel screen for choosing and buying monsters. Awake loads one Preview asset per catalog
 * item, and OnEnable reselects the last played monster and rebuilds the view. MoveLeft and
 * MoveRight shift the selection with wraparound, clear the five displayed copies and recreate them
 * for the selected, previous and next slots. Previews call back SetLocked or SetUnlocked, which
 * set lastItem and switch between the play, coin and in-app buttons. Buy and UnlockedCharacter
 * unlock lastItem, save, refresh the counters and play the unlock effect.
 */
using UnityEngine;
using UnityEngine.UI;
using Valrolix.InAppPurchase;

public class PreviewManager : MonoBehaviour
{
    public static PreviewManager instance;
    
    public int selected;
    
	private int prev;
	private int next;
	private int prevPlus;
	private int nextPlus;
	
	private Preview[] previews;
	
	public Text text;
	public Text coins;
    public Text monsters;
    public Text extraInfo;
    public Button play;
    public Button buy;
	public Button buyInApp;
	public Text buyText;
    public int currentCoins;

    public GameObject leftObject;
    public GameObject leftPlusObject;
    public GameObject rightObject;
    public GameObject rightPlusObject;

    public ParticleSystem unlockEffect;
    public ParticleSystem coinRainEffect;

    /// <summary>
    /// Holds the item last passed to SetLocked or SetUnlocked. UpdateView views the selected
    /// preview last, so after a move this is the selected monster.
    /// </summary>
    private CatalogItem lastItem;

    void Awake ()
    {
        instance = this;
        // Load previews
        var items = CatalogManager.instance.catalog.items;
        previews = new Preview[items.Count];

        for (int i = 0; i < items.Count; i++)
        {
            var monsterPrefab = Resources.Load<GameObject>("Monsters/Previews/" + items[i].id);

            if (monsterPrefab)
            {
                previews[i] = monsterPrefab.GetComponent<Preview>();
            }
            else
            {
                Debug.LogError("Something went really wrong for " + items[i].id);
            }
        }
    }

    public void BuyInAppPurchase ()
    {
        if (buyInApp.interactable)
        {
            // The result arrives later through PurchaseManager, which hides the preloader and, on
            // success, calls UnlockedCharacter.
            Interface.s_Instance.ShowPreloader();
            Interface.s_Instance.TrackInAppPurchase ("UnlockLeprechaun");
            PurchaseManager.Instance.BuyItem("002");
        }
    }

    public void Buy ()
    {
        // No coin check is made here: SetLocked only makes the buy button interactable when
        // currentCoins covers the price.
        currentCoins -= lastItem.price;
        // Coins must be saved before UpdateScreen runs, because it reloads currentCoins from
        // PlayerPrefs.
        PlayerPrefs.SetInt("Coins", currentCoins);

        CatalogManager.instance.Unlock(lastItem.id);

        
        Interface.s_Instance.TraceUnlockCharacters(lastItem.id);
        CatalogManager.instance.SaveUnlocked();

        SetUnlocked(lastItem);

        UpdateScreen();

        if (SocialManager.s_Instance)
        {
            SocialManager.s_Instance.ReportProgress("buyNewCharacter", true, null);
        }

        if (unlockEffect)
        {
            unlockEffect.Play();
            previews[selected].SetUnlockedMonsterMaterial();
        }
    }

    public void UnlockedCharacter()
    {
        // Takes the same unlock steps as Buy but spends no coins. GetInAppContent also calls it
        // when it finds an earlier purchase.
        CatalogManager.instance.Unlock(lastItem.id);
        Interface.s_Instance.TraceUnlockCharacters(lastItem.id);
        Interface.s_Instance.TrackInAppPurchaseCompleted ("UnlockLeprechaun");
        CatalogManager.instance.SaveUnlocked();

        SetUnlocked(lastItem);

        UpdateScreen();

        if (SocialManager.s_Instance)
        {
            SocialManager.s_Instance.ReportProgress("buyNewCharacter", true, null);
        }

        if (unlockEffect)
        {
            unlockEffect.Play();
            previews[selected].SetUnlockedMonsterMaterial();
        }
    }

    public void SetUnlocked(CatalogItem item)
    {
        lastItem = item;
        buy.gameObject.SetActive(false);
        buyInApp.gameObject.SetActive(false);
        play.gameObject.SetActive(true);
    }

    public void SetLocked(CatalogItem item)
    {
    	lastItem = item;
        play.gameObject.SetActive(false);
        // The leprechaun is sold only through the in-app purchase, and every other monster is
        // bought with coins. The check uses the selected preview's name, not item.
        if (previews[selected].name == "leprechaun")
        {
        	buy.gameObject.SetActive(false);
        	buyInApp.interactable = true;
        	buyInApp.gameObject.SetActive(true);
        }
        else
        {
        	buy.interactable = currentCoins >= item.price;
        	buyText.text = item.price.ToString();
        	buy.gameObject.SetActive(true);
        	buyInApp.gameObject.SetActive(false);
        }
        
    }

    public void UpdateScreen()
    {
        currentCoins = PlayerPrefs.GetInt("Coins", 0);
        coins.text = currentCoins.ToString();

        // Shows the unlocked count over the catalog size, such as 3/10.
        monsters.text = string.Format("{0}/{1}",CatalogManager.instance.unlocked.Count,CatalogManager.instance.catalog.items.Count);
    }

    void OnEnable ()
    {
        string lastPlayed = PlayerPrefs.GetString("Monster");
        selected = 0;
        // The saved name is matched against each preview asset's name, which is the key UseCurrent
        // stores. If nothing matches, index 0 is kept.
        if (lastPlayed != null)
        {
            for (int i = 0; i < previews.Length; i++)
            {
                if (previews[i].name == lastPlayed)
                    selected = i;
            }
        }
        Debug.Log("SELECTED ID : " + selected);
        UpdateScreen();
     
		// Moving right once per preview wraps back to the start index and builds the views on the
		// way. With 5 previews and selected 2, it passes 3, 4, 0 and 1 and ends on 2.
		for (int i = 0; i < previews.Length; i++)
			MoveRight();
    }
    
    public void MoveLeft ()
    {
        // Old copies are removed using the indices of the previous selection, before those indices
        // are recomputed.
        DeleteView();
        if (selected == 0)
        {
        	selected = previews.Length - 1;
        }
        else
        {
        	selected--;
        }

        UpdateNext(selected);
		UpdatePrev(selected);
        
        UpdateView();
    }

    public void MoveRight ()
    {
        DeleteView();
        selected ++;
        selected %= previews.Length;

        UpdateNext(selected);
		UpdatePrev(selected);
        
        UpdateView();
    }
    
    private void UpdateNext (int currentSelection)
    {
    	// With 5 previews and selection 4, next wraps to 0 and nextPlus to 1. With selection 2,
    	// they are 3 and 4.
    	if (currentSelection == previews.Length - 1)
    	{
    		next = 0;
    		nextPlus = next + 1;
    	}
    	else
    	{
    		next = currentSelection + 1;
    		nextPlus = (next + 1) % previews.Length;
    	}
    }

	private void UpdatePrev (int currentSelection)
    {
    	// With 5 previews and selection 0, prev is 4 and prevPlus is 3. With selection 1, prev is
    	// 0 and prevPlus wraps to 4.
    	if (currentSelection == 0)
    	{
    		prev = previews.Length - 1;
    		prevPlus = prev - 1;
    	}
    	else
    	{
    		prev = currentSelection - 1;
    		if (prev == 0)
    			prevPlus = previews.Length - 1;
    		else
    			prevPlus = prev - 1;
    	}
    }
    
    private void DeleteView()
    {
        previews[prevPlus].DeleteView();
        previews[nextPlus].DeleteView();
        previews[prev].DeleteView();
        previews[next].DeleteView();
        previews[selected].DeleteView();
    }

    private void UpdateView()
    {
    	Debug.Log("UPDATE VIEW - SELECTED : " + selected);
        previews[prev].View(leftObject.transform);
        previews[prevPlus].View(leftPlusObject.transform);

        previews[next].View(rightObject.transform);
        previews[nextPlus].View(rightPlusObject.transform);
        
        // Viewed last so that its SetLocked or SetUnlocked call leaves lastItem and the buttons
        // matching the centered monster.
        previews[selected].View(transform);
        
        text.text = previews[selected].monsterName.ToUpperInvariant();

        if (previews[selected].name == "leprechaun")
        {
            extraInfo.enabled = true;

            if (coinRainEffect)
            {
                coinRainEffect.gameObject.SetActive(true);
                coinRainEffect.Play();
            }
        }
        else
        {
        	extraInfo.enabled = false;

            if (coinRainEffect)
            {
                coinRainEffect.Stop();
                coinRainEffect.gameObject.SetActive(false);
            }
        }
    }

    public void DisableRainOfCoins ()
    {
        if (coinRainEffect)
        {
           coinRainEffect.Stop();
           coinRainEffect.gameObject.SetActive(false);
        }
    }
    
    public void UseCurrent ()
    {
        // OnEnable uses this saved name to reselect the monster next time.
        PlayerPrefs.SetString("Monster", previews[selected].name);
        PlayerPrefs.Save();
        Singleton<Monster>.instance.UseMonsterMesh(previews[selected].name);

        // Select the shader for the monster

        GameCamera.instance.m_Camera.gameObject.GetComponent<ActiveFX>().CheckIfWeNeedToActivateSpecialShader();
    }
}
