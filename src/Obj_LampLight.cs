/*
 * A lamp puzzle made of the child objects. Awake adds a LampLight component to each child and
 * passes it this object and the child index. OnSwitch toggles a shared flag and forwards it to
 * every lamp. Lamps report back through OnLamp: indices turned on are appended in order, and
 * indices turned off are removed. Each time a lamp turns on, CheckSolution compares the whole list
 * with a fixed sequence. The Start coroutine shows the arrows on every frame while the glasses are
 * in use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using E;

public class Obj_LampLight : Obj
{
    bool b_onSwitch; // 스위치 조작중인지

    [SerializeField] GameObject arrows_obj;

    List<int> onLampIdx_list; // 순서
    LampLight[] lampLights;

    void Awake()
    {
        onLampIdx_list = new List<int>();
        lampLights = new LampLight[transform.childCount];

        for (int i = 0; i < transform.childCount; i++)
        {
            lampLights[i] = transform.GetChild(i).gameObject.AddComponent<LampLight>();
            lampLights[i].SetData(this, i);
        }
    }

    protected override bool IsCanFind()
    {
        return false;
    }

    protected override void Find()
    {
    }

    IEnumerator Start()
    {
        while (true)
        {
            yield return null;

            if (Inventory.instance.IsUsingItem(E.Item.Item_glasses.ToString()))
            {
                arrows_obj.SetActive(true);
            }
            else
            {
                arrows_obj.SetActive(false);
            }
        }
    }

    public bool IsOnSwitch()
    {
        return b_onSwitch;
    }

    public void OnSwitch()
    {
        b_onSwitch = !b_onSwitch;

        for (int i = 0; i < lampLights.Length; i++)
            lampLights[i].OnLamp(b_onSwitch);
    }

    public void OnLamp(bool b_onLamp, int idx)
    {
        if (b_onLamp)
        {
            AudioManager.instance.Play_Stage_SoundIndex(0);
            // Add does not check for duplicates, so an index reported on twice appears twice.
            onLampIdx_list.Add(idx);

            CheckSolution();
        }
        else
        {
            //꺼져있으면 삭제
            if (onLampIdx_list.Contains(idx))
                onLampIdx_list.Remove(idx);
        }
    }

    void CheckSolution()
    {
        // Both length and order must match exactly. Turning a lamp off removes only its first
        // occurrence, and any extra or out-of-order entry fails the check.
        int[] solutions = { 12, 8, 9, 13, 14, 10, 6, 5, 1, 2, 7, 11, 15};

        if (onLampIdx_list.Count != solutions.Length)
            return;

        for (int i = 0; i < onLampIdx_list.Count; i++)
        {
            if (onLampIdx_list[i] != solutions[i])
                return;
        }

        AudioManager.instance.Play_Puzzle_Clear_Sound();
        AudioManager.instance.Play_Stage_SoundIndex(13);
        // Sends the message by name, so affectedObjs[0] needs a method called Open.
        affectedObjs[0].SendMessage("Open");
        affectedObjs[1].gameObject.SetActive(true);
    }
}
