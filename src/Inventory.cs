using System.Collections.Generic;

/// <summary>
/// The stage's item slots and the item in use. An empty slot holds an Item of type None; the item
/// in use stays in its slot until it is removed.
/// </summary>
public class Inventory
{
    public const int MAX_SLOT_COUNT = 10;

    private static Inventory _instance;
    public static Inventory instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Inventory();
            }
            return _instance;
        }
    }

    private Slot[] slots = new Slot[MAX_SLOT_COUNT];
    private Item usingItem;
    private vv_Handler updateUsingItem_handler;

    /// <summary>
    /// Empties every slot and the item in use, at stage start.
    /// </summary>
    public void Init()
    {
        slots = new Slot[MAX_SLOT_COUNT];
        usingItem = new Item();
    }

    /// <summary>
    /// The handler runs whenever the item in use is released.
    /// </summary>
    public void ResgisteUpdateUsingItemHandler(vv_Handler handler)
    {
        updateUsingItem_handler = handler;
    }

    #region 아이템 추가 및 삭제

    /// <summary>
    /// Puts the item into the first empty slot, with the acquire effect and sound unless told not
    /// to. A full inventory takes nothing.
    /// </summary>
    public void AddItem(string name, bool b_showEffect = true, bool b_playSound = true)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i].IsEmpty())
            {
                slots[i].item = ItemDataBase.instance.GetItem(name);
                slots[i].b_selected = false;

                if (b_showEffect)
                {
                    UIManager.instance.RegistAcquireItemBuffer(name);
                }
                if (b_playSound)
                {
                    AudioManager.instance.PlayAcquireItemSound();
                }
                return;
            }
        }
    }

    /// <summary>
    /// Adds the item without the acquire effect, for items that show a story instead.
    /// </summary>
    public void AddItem_noEffect(string name)
    {
        AddItem(name, false);
    }

    /// <summary>
    /// Empties the item's slot, releasing it first when it is the item in use.
    /// </summary>
    public void RemoveItem(string name)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (!slots[i].IsEmpty() && slots[i].item.name == name)
            {
                if (IsUsingItem(name))
                {
                    ReleaseUsingItem();
                }
                slots[i] = new Slot();
                return;
            }
        }
    }

    #endregion

    #region 슬롯 조회

    public bool IsExistItem(string name)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (!slots[i].IsEmpty() && slots[i].item.name == name)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsExistEmptySlot()
    {
        return GetEmptySlotCount() > 0;
    }

    private int GetEmptySlotCount()
    {
        int count = 0;
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i].IsEmpty())
            {
                count++;
            }
        }
        return count;
    }

    public bool IsEmptySlot(int slot)
    {
        return slots[slot].IsEmpty();
    }

    public int GetItemId(int slot)
    {
        return slots[slot].item.id;
    }

    #endregion

    #region 선택

    /// <summary>
    /// Toggles the slot's selection.
    /// </summary>
    public void SelectItem(int slot)
    {
        slots[slot].Select();
    }

    public bool IsSelectedItem(int slot)
    {
        return slots[slot].b_selected;
    }

    /// <summary>
    /// The selected items in slot order.
    /// </summary>
    public Item[] GetSelectedItem()
    {
        List<Item> items = new List<Item>();
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i].b_selected)
            {
                items.Add(slots[i].item);
            }
        }
        return items.ToArray();
    }

    public void AllUnselectItem()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].b_selected = false;
        }
    }

    #endregion

    #region 사용 아이템

    /// <summary>
    /// Makes the one selected item the item in use, then calls the handler.
    /// </summary>
    public void UseItem(vv_Handler handler)
    {
        Item[] selectedItems = GetSelectedItem();
        if (selectedItems.Length != 1)
        {
            return;
        }

        usingItem = selectedItems[0];
        handler();
    }

    public int GetUsingItemId()
    {
        return usingItem.id;
    }

    public bool IsUsingItem(string name)
    {
        return IsExistUsingItem() && usingItem.name == name;
    }

    public bool IsExistUsingItem()
    {
        return usingItem.type != ItemType.None;
    }

    public void ReleaseUsingItem()
    {
        usingItem = new Item();
        if (updateUsingItem_handler != null)
        {
            updateUsingItem_handler();
        }
    }

    #endregion

    #region 조합 및 분해

    /// <summary>
    /// The two selected items become the item the item data names for the pair; a pair with no
    /// entry changes nothing.
    /// </summary>
    public void CombineItem(vv_Handler handler)
    {
        Item[] selectedItems = GetSelectedItem();
        if (selectedItems.Length != 2)
        {
            return;
        }

        string result = ItemDataBase.instance.GetCombineItem(selectedItems[0].name, selectedItems[1].name);
        if (result == null)
        {
            return;
        }

        RemoveItem(selectedItems[0].name);
        RemoveItem(selectedItems[1].name);
        AddItem(result, false, false);
        handler();
    }

    /// <summary>
    /// The selected item becomes the parts the item data names for it; an item with no entry, or
    /// parts that would not fit, change nothing.
    /// </summary>
    public void DismantleItem(vv_Handler handler)
    {
        Item[] selectedItems = GetSelectedItem();
        if (selectedItems.Length != 1)
        {
            return;
        }

        string[] parts = ItemDataBase.instance.GetDismantleItems(selectedItems[0].name);
        if (parts == null || GetEmptySlotCount() + 1 < parts.Length)
        {
            return;
        }

        RemoveItem(selectedItems[0].name);
        for (int i = 0; i < parts.Length; i++)
        {
            AddItem(parts[i], false, false);
        }
        handler();
    }

    #endregion
}
