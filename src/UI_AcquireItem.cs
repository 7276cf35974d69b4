/*
 * Shows acquired items one at a time. Each registered sprite joins a queue, and the first is shown
 * for 1.25 seconds. Close then drops it and shows the next sprite, or hides the panel once the
 * queue is empty. b_showingItemSprite keeps a new registration from restarting the display while
 * an item is on screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UI_AcquireItem : UI
{
    private bool b_showingItemSprite = false;
    private Image item_image;
    private List<Sprite> itemSprite_buffer = new List<Sprite>();

    private void Awake()
    {
        // The first child must hold the Image used to show the item.
        item_image = transform.GetChild(0).GetComponent<Image>();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // A pending timed Close would find the buffer empty, and a stale flag would keep the next
        // item from showing.
        CancelInvoke("Close");
        b_showingItemSprite = false;
        item_image.sprite = null;
        itemSprite_buffer.Clear();
        UIManager.instance.CloseSystemMessage();
    }

    #region Method
    /// <summary>
    /// item을 획득했을때 아이템의 이미지를 1초 동안 보여주고 자동으로 닫히는 기능
    /// </summary>
    public override void Close()
    {
        if (IsInvoking("Close") == true)
            CancelInvoke("Close");

        if (IsCanClose())
        {
            b_showingItemSprite = false;
            // The head of the queue is the item just shown, so it is removed before the next one
            // is shown.
            itemSprite_buffer.RemoveAt(0);
            item_image.gameObject.SetActive(false);
            if (itemSprite_buffer.Count > 0)
            {
                Show();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void RegistItemSprite(string itemName)
    {
        itemSprite_buffer.Add(ItemDataBase.instance.GetItemSprite(itemName));
        if (b_showingItemSprite == false)
        {
            Show();
        }
    }

    public void Show()
    {
        if (gameObject.activeInHierarchy == false)
        {
            gameObject.SetActive(true);
        }
        b_showingItemSprite = true;
        item_image.sprite = itemSprite_buffer[0];
        item_image.gameObject.SetActive(true);
        // Close is invoked by name after 1.25 s, and a manual Close cancels this pending call
        // first.
        Invoke("Close", 1.25f);
    }
    #endregion
}
