/*
 * A ScriptableObject asset holding a list of items, each an id with an integer price.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CatalogItem{
    public string id;
    public int price;
}

public class Catalog : ScriptableObject {
    public List<CatalogItem> items;
}
