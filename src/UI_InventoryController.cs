/*
 * Draws the inventory panel from the Inventory singleton's slots and selection. It enables the
 * action buttons by how many items are selected and opens an observe panel for the one selected
 * item. Each show resets slot sprites, selection, buttons and observe views through UpdateInfo,
 * and the combine and dismantle callbacks redraw the same way. Observing the Stage_11 music-box
 * item plays a five-note melody from a puzzle solution in a coroutine that mutes the music.
 * b_playingOrgolSound records that, so closing or disabling the panel can turn the music back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slot is a struct; Select flips b_selected on a copy, so callers must write the slot back
/// for the change to stick.
/// </summary>
struct Slot
{
    public bool b_selected;
    public Item item;

    public bool IsEmpty()
    {
        // A slot counts as empty only when its item type is None.
        return item.type == ItemType.None;
    }

    public void Select()
    {
        b_selected = !b_selected;
    }
}

public class UI_Inventory : UI
{
    [SerializeField]
    private Image equip_image;
    [SerializeField]
    private Image[] slot_images;
    private Image[] selectedSlot_images;
    [SerializeField]
    private Sprite emptySlot_sprite;

    [Header("Observe")]
    [SerializeField]
    private GameObject observe_panel;
    private Image observeItem_image;
    [SerializeField]
    private GameObject[] noteData_objs;
    private Text[] noteData_texts;
    [SerializeField]
    private GameObject[] observeImage_objs;
    private Item observeItem;

    [Header("Buttons")]
    [SerializeField]
    private Button use_button;
    [SerializeField]
    private Button combination_button;
    [SerializeField]
    private Button dismantle_button;
    [SerializeField]
    private Button observe_button;

    [Header("Sounds")]
    [SerializeField]
    private AudioClip combine_audioClip;
    [SerializeField]
    private AudioClip dismantle_audioClip;

    /// <summary>
    /// Holds five piano note numbers, one per solution digit, which OrgolSound plays in order.
    /// </summary>
    int[] m_OrgolSound = new int[5];
    /// <summary>
    /// Set from the melody's start until it finishes or is cut off. This lets the music be restored
    /// only when this panel muted it.
    /// </summary>
    bool b_playingOrgolSound = false;

    private void Awake()
    {        
        // Each slot's selection overlay is taken as the first child of its image, so index i in
        // both arrays is the same slot.
        selectedSlot_images = new Image[slot_images.Length];
        for (int i = 0; i < selectedSlot_images.Length; i++)
        {
            selectedSlot_images[i] = slot_images[i].transform.GetChild(0).GetComponent<Image>();
        }

        // The observe panel's first child must hold the item Image, and each note object's first
        // child must hold its Text.
        observeItem_image = observe_panel.transform.GetChild(0).GetComponent<Image>();
        noteData_texts = new Text[noteData_objs.Length];
        for (int i = 0; i < noteData_objs.Length; i++)
        {
            noteData_texts[i] = noteData_objs[i].transform.GetChild(0).GetComponent<Text>();
        }

        // Inventory calls this handler back. It hides the equip image once no item is in use.
        Inventory.instance.ResgisteUpdateUsingItemHandler(UpdateUsingItemInfo);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // The selection is cleared on every show, so the panel opens with nothing selected and all
        // action buttons off.
        UpdateInfo();
        UIManager.instance.ActivePauseButton(false);
        AdsManager.instance.ShowBanner();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        UIManager.instance.ActivePauseButton(true);
        AdsManager.instance.HideBanner();
        // The melody coroutine stops with the panel, before it turns the music back on.
        ResumeBgmAfterOrgolSound();
    }

    public override void Close()
    {
        // Close first dismisses an open observe panel and stops the melody coroutine, turning the
        // music back on; only a second Close hides the whole inventory.
        if (!IsCanClose())
            return;

        if (observe_panel.activeInHierarchy)
        {
            this.StopAllCoroutines();
            ResumeBgmAfterOrgolSound();

            observe_panel.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Turns the music back on when the melody was cut off before it could; music muted by anything
    /// else is left alone. On a scene change the sound player may already be gone.
    /// </summary>
    private void ResumeBgmAfterOrgolSound()
    {
        if (!b_playingOrgolSound)
            return;
        b_playingOrgolSound = false;
        if (UserData.onBgm && AudioManager.instance != null) AudioManager.instance.OnBgm(true);
    }

    private void ActiveUseButton(bool b_active) { use_button.interactable = b_active; }
    private void ActiveCombinationButton(bool b_active) { combination_button.interactable = b_active; }
    private void ActiveDismantleButton(bool b_active) { dismantle_button.interactable = b_active; }
    private void ActiveObserveButton(bool b_active) { observe_button.interactable = b_active; }

    /// <summary>
    /// Clicks on empty slots are ignored. After the Inventory updates its selection, the overlay
    /// follows what IsSelectedItem reports rather than assuming a toggle.
    /// </summary>
    public void ClickSlotButton(int slot)
    {
        if (Inventory.instance.IsEmptySlot(slot))
            return;

        Inventory.instance.SelectItem(slot);

        if (Inventory.instance.IsSelectedItem(slot)) { selectedSlot_images[slot].gameObject.SetActive(true); }
        else { selectedSlot_images[slot].gameObject.SetActive(false); }
        
        // Use, dismantle and observe need exactly one selected item, and combine needs exactly
        // two. For example, selecting a second item gives a count of 2 and leaves only combine
        // enabled.
        int selectCount = Inventory.instance.GetSelectedItem().Length;
        ActiveUseButton(selectCount == 1 ? true : false);
        ActiveCombinationButton(selectCount == 2 ? true : false);
        ActiveDismantleButton(selectCount == 1 ? true : false);
        ActiveObserveButton(selectCount == 1 ? true : false);
    }

    public void ClickUseButton()
    {
        // ShowEquipItem is passed as the callback, and the panel hides right after UseItem
        // returns.
        Inventory.instance.UseItem(ShowEquipItem);

        this.gameObject.SetActive(false);
    }

    private void ShowEquipItem()
    {
        equip_image.enabled = true;
        // The sprite comes from whatever using-item id the Inventory reports at callback time.
        equip_image.sprite = ItemDataBase.instance.GetItemSprite(Inventory.instance.GetUsingItemId());
    }

    public void ClickCombineButton()
    {
        Inventory.instance.CombineItem(ShowCombineEffect);
    }

    public void ClickDismantleButton()
    {
        Inventory.instance.DismantleItem(ShowDismantleEffect);
    }

    /// <summary>
    /// This acts as a toggle. Closing hides the panel and every observe view; opening shows the one
    /// view that matches the item type.
    /// </summary>
    public void ClickObserveButton()
    {
        if (observe_panel.activeInHierarchy)
        {
            observe_panel.SetActive(false);
            
            observeItem_image.gameObject.SetActive(false);
            for (int i = 0; i < noteData_objs.Length; i++) 
                noteData_objs[i].SetActive(false);
            for (int i = 0; i < observeImage_objs.Length; i++) 
                observeImage_objs[i].SetActive(false); 
        }
        else
        {
            observe_panel.SetActive(true);
            // The observe button is only enabled with exactly one selection, so element 0 is that
            // item.
            observeItem = Inventory.instance.GetSelectedItem()[0];

            if (observeItem.type == ItemType.Note)
            {
                // Note and image objects are indexed by item id minus 1, so id 1 maps to element
                // 0, and ids must start at 1.
                noteData_objs[observeItem.id - 1].SetActive(true);
                
                // 특정 아이템의 특수 처리
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_11":
                        if (observeItem.name.Equals("Item_stampCandle"))
                        {
                            string lockerSolution = PuzzleDataBase.instance.GetSolution("LockerLock");
                            int lockerNumber = int.Parse(lockerSolution);
                            // The candle note shows the locker solution divided by 100 in at least
                            // two digits. "4721" gives 47, printed "47"; "0512" parses to 512,
                            // giving 5, printed "05".
                            lockerNumber /= 100;
                            noteData_texts[observeItem.id - 1].text = string.Format("{0:D2}", lockerNumber);
                        }
                        else
                        {
                            noteData_texts[observeItem.id - 1].text = ItemDataBase.instance.GetNoteData(observeItem.name);
                        }
                        break;
                    default:
                        noteData_texts[observeItem.id - 1].text = ItemDataBase.instance.GetNoteData(observeItem.name);
                        break;
                }
            }
            else if (observeItem.type == ItemType.Img) { observeImage_objs[observeItem.id - 1].SetActive(true); }
            else
            {
                observeItem_image.gameObject.SetActive(true);
                observeItem_image.sprite = ItemDataBase.instance.GetItemSprite(observeItem.id);

                // 특정 아이템의 특수 처리
                switch (LoadingSceneManager.GetCurrentSceneName())
                {
                    case "Stage_11":
                        // Only this item in this scene starts the melody; other items just show
                        // their sprite.
                        if (observeItem.name.Equals("Item_orgol2"))
                            Orgol();
                        break;
                    default:
                        break;
                }
            }
        }

        // Use and dismantle stay disabled while observing, and closing the observe panel turns
        // them back on.
        ActiveUseButton(!observe_panel.activeInHierarchy);
        ActiveDismantleButton(!observe_panel.activeInHierarchy);
    }

    private void UpdateUsingItemInfo()
    {
        // This only hides the equip image; ShowEquipItem is what shows it.
        if (!Inventory.instance.IsExistUsingItem())
            equip_image.enabled = false;
    }

    private void UpdateInfo()
    {
        UpdateUsingItemInfo();

        // The loop runs to MAX_SLOT_COUNT, so slot_images and selectedSlot_images need at least
        // that many entries.
        for (int i = 0; i < Inventory.MAX_SLOT_COUNT; i++)
        {
            if (Inventory.instance.IsEmptySlot(i))
                slot_images[i].sprite = emptySlot_sprite;
            else
                slot_images[i].sprite = ItemDataBase.instance.GetItemSprite(Inventory.instance.GetItemId(i));
        }

        // The Inventory selection and the overlays are cleared together so they stay matched.
        Inventory.instance.AllUnselectItem();
        for (int i = 0; i < Inventory.MAX_SLOT_COUNT; i++)
            selectedSlot_images[i].gameObject.SetActive(false);

        ActiveUseButton(false);
        ActiveCombinationButton(false);
        ActiveDismantleButton(false);
        ActiveObserveButton(false);

        observe_panel.SetActive(false);
        observeItem_image.gameObject.SetActive(false);
        for (int i = 0; i < noteData_objs.Length; i++) 
            noteData_objs[i].SetActive(false);
        for (int i = 0; i < observeImage_objs.Length; i++) 
            observeImage_objs[i].SetActive(false);
    }

    private void ShowCombineEffect()
    {
        UpdateInfo();

        AudioManager.instance.PlayEffectSound(combine_audioClip);
    }

    private void ShowDismantleEffect()
    {
        UpdateInfo();

        AudioManager.instance.PlayEffectSound(dismantle_audioClip);
    }

    private void Orgol()
    {
        string sol = PuzzleDataBase.instance.GetSolution("OrgolPuzzle");
        // The first five characters of the solution must each be a single digit. For example,
        // "52413" gives the notes 5, 2, 4, 1, 3.
        m_OrgolSound[0] = int.Parse(sol[0].ToString());
        m_OrgolSound[1] = int.Parse(sol[1].ToString());
        m_OrgolSound[2] = int.Parse(sol[2].ToString());
        m_OrgolSound[3] = int.Parse(sol[3].ToString());
        m_OrgolSound[4] = int.Parse(sol[4].ToString());

        // Starting the coroutine by name ties it to this component, so StopAllCoroutines in Close
        // can cut it off.
        this.StartCoroutine("OrgolSound");
    }

    IEnumerator OrgolSound()
    {
        // One wait object is reused, and each note comes after a one-second wait. The first note
        // plays after one second and the fifth after five.
        WaitForSeconds _WaitForSeconds = new WaitForSeconds(1f);
        // The music is muted before the first wait, and the flag is raised so that an early stop
        // restores it.
        AudioManager.instance.OnBgm(false);
        b_playingOrgolSound = true;

        int _index = 0;
        while (true)
        {
            yield return _WaitForSeconds;            
            AudioManager.instance.Play_PianoSound(m_OrgolSound[_index]);
            ++_index;

            if(_index == m_OrgolSound.Length)
            {
                b_playingOrgolSound = false;
                // The music comes back on after the last note only if the player's music setting
                // is on.
                if(UserData.onBgm)
                {
                    AudioManager.instance.OnBgm(true);
                }

                break;
            }
        }        
    }
}
