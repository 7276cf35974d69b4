using UnityEngine;
using UnityEngine.UI;

public class SystemMessage : MonoBehaviour {

    //========[Variables]
    Text message_text;


    //========[C# Functions]
    //Called before the first frame update
    void Awake() {
        this.message_text = this.GetComponentInChildren<Text>();
    }

    public void Show(string text) {
        // Activate before setting text; on a first activation Awake fills message_text.
        if (!this.gameObject.activeInHierarchy) {
            this.gameObject.SetActive(true);
        }

        this.message_text.text = text;

        //if we'r already calling close, 
        //then cacl it and run a new inovke
        if (IsInvoking("Close")) {
            // Stops an earlier pending Close hiding this message early.
            CancelInvoke("Close");
        }

        Invoke("Close", 1.5f);
    }

    public void Close() {
        this.gameObject.SetActive(false);
    }
}
