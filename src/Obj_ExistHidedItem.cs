/*
 * Gives a findable object a set of hidden Obj_Item entries and toggles them when the object is
 * found, after the base Find has run.
 */
using UnityEngine;

public abstract class Obj_ExistHidedItem : Obj
{
    [Header("Hided Items")]
    [SerializeField] Obj_Item[] hided_Obj_Items;

    protected bool IsExistHidedItem()
    {
        if (hided_Obj_Items.Length > 0)
        {
            for (int i = 0; i < hided_Obj_Items.Length; ++i)
            {
                if (hided_Obj_Items[i].IsExist())
                {
                    return true;
                }
            }
        }

        return false;
    }

    protected bool IsShowingHidedItem()
    {
        for (int i = 0; i < hided_Obj_Items.Length; ++i)
        {
            if (hided_Obj_Items[i].IsExist() && hided_Obj_Items[i].IsShowing())
            {
                return true;
            }
        }

        return false;
    }

    protected void ShowHidedItem(bool b_show)
    {
        for (int i = 0; i < hided_Obj_Items.Length; ++i)
        {
            if (hided_Obj_Items[i].IsExist())
            {
                hided_Obj_Items[i].Show(b_show);
            }
        }
    }

    protected override void Find()
    {
        base.Find();

        if (IsExistHidedItem())
        {
            // Only items whose IsExist is true count: if any of them is showing, all are hidden;
            // otherwise all are shown.
            ShowHidedItem(!IsShowingHidedItem());
        }
    }
}
