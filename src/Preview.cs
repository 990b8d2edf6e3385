/*
 * Per-monster preview component, loaded as an asset by PreviewManager, that spawns a display copy
 * of the monster's mesh prefab under a given parent. View destroys any earlier copy and loads the
 * mesh prefab from Resources by this object's name the first time. It then reports the locked or
 * unlocked state to PreviewManager, tints the copy white or grey, and moves it to the UI layer.
 */
using UnityEngine;

public class Preview : MonoBehaviour
{
	public string monsterName;
	
	private MonsterMesh monsterMesh;
	
    private SkinnedMeshRenderer monsterRenderer;
    
    private MonsterMesh instance;
    
    private bool unlocked;

    private void Load ()
    {
        GameObject monsterAsset = Resources.Load<GameObject>("Monsters/Meshes/" + name);

        if (monsterAsset)
        {
            monsterMesh = monsterAsset.GetComponent<MonsterMesh>();
        }
        else
        {
            Debug.LogError("Something went wrong for " + name);
        }
	}
	
	private void LoadData ()
	{
        // Try to find it
        var item = CatalogManager.instance.hash[name];

        unlocked = CatalogManager.instance.unlocked.Contains(name);

		// Both calls store the item as PreviewManager's current one, so whichever preview is
		// viewed last decides the play and buy buttons.
		if (unlocked)
		{
			PreviewManager.instance.SetUnlocked(item);
		}
		else
		{
			PreviewManager.instance.SetLocked(item);
		}
	}
	
	public void ShakeEffect (float amount)
    {

    }

	public void SetUnlockedMonsterMaterial ()
	{
		if (monsterRenderer != null)
        {
        	monsterRenderer.material.color = Color.white;
        }
	}

    public void View(Transform parent)
    {
		if (instance)
		{
			// Only one displayed copy per preview exists at a time; its own material copy goes with it.
			Destroy(monsterRenderer.material);
			DestroyImmediate(instance.gameObject);
		}
		
        if (!monsterMesh)
        {
	        Load();
        }
        
        LoadData();

        instance = Instantiate(monsterMesh) as MonsterMesh;
        monsterRenderer = instance.GetComponentInChildren<SkinnedMeshRenderer>();

        if (CatalogManager.instance.unlocked.Contains(name))
        {
        	monsterRenderer.material.color = Color.white;
        }
        else
        {
        	// Locked monsters get a grey tint of 150/255, about 0.59 per channel.
        	monsterRenderer.material.color = new Color(150/255f,150/255f,150/255f);
        }
        	
        Transform myTransform = instance.transform;

        myTransform.parent = parent;
	    myTransform.localPosition = Vector3.zero;
	    myTransform.localRotation = Quaternion.identity;
	    // Reparenting through transform.parent keeps world scale by changing the local scale, so
	    // the prefab's local scale is copied back.
	    myTransform.localScale = monsterMesh.transform.localScale;

	    instance.animator.SetBool("Preview", true);
	    
	    // The recursion reaches every descendant, so all child meshes render on the UI layer.
	    SetLayerOnAllRecursive(myTransform, LayerMask.NameToLayer("UI"));
    }

    private static void SetLayerOnAllRecursive(Transform root, int layer)
    {
        root.gameObject.layer = layer;

        foreach(Transform trans in root)
        {
            SetLayerOnAllRecursive(trans, layer);
        }
    }
    
    public void DeleteView()
    {
        if (instance)
        {
            Destroy(monsterRenderer.material);
            DestroyImmediate(instance.gameObject);
        }
    }
}
