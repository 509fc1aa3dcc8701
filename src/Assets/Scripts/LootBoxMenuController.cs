/*
 * Opening this menu restarts the loot box sequence on the linked LootBox.
 */
using UnityEngine;

public class LootBoxMenuController : MonoBehaviour
{
    public LootBox lootBox;

    static public bool lastMenuWasStore;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Open()
    {
        lootBox.StartLootBox();
    }
}
