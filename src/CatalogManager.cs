using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Monster catalog and the ids unlocked so far (the first item always), kept in PlayerPrefs "Unlocked".
/// </summary>
public class CatalogManager : Singleton<CatalogManager>
{
	[SerializeField]
	internal Catalog catalog;
	
	private Dictionary<string, CatalogItem> m_Hash;
	private List<string> m_Unlocked;
	
	// Built on first use, since PreviewManager.Awake can come before this Awake.
	public Dictionary<string, CatalogItem> hash
	{
		get { Build(); return m_Hash; }
	}
	
	public List<string> unlocked
	{
		get { Build(); return m_Unlocked; }
	}
	
	private void Awake()
	{
		Build();
	}
	
	private void Build()
	{
		if (m_Hash != null)
		{
			return;
		}
		m_Hash = new Dictionary<string, CatalogItem>();
		foreach (CatalogItem item in catalog.items)
		{
			m_Hash[item.id] = item;
		}
		m_Unlocked = new List<string>();
		Unlock(catalog.items[0].id);
		foreach (string id in PlayerPrefs.GetString("Unlocked", "").Split(','))
		{
			if (id != "")
			{
				Unlock(id);
			}
		}
	}
	
	public void Unlock(string id)
	{
		if (!unlocked.Contains(id))
		{
			m_Unlocked.Add(id);
		}
	}
	
	public void SaveUnlocked()
	{
		PlayerPrefs.SetString("Unlocked", string.Join(",", unlocked.ToArray()));
		PlayerPrefs.Save();
	}
}
