/*
 * Runs a five-note piano puzzle. OnEnable reads the tune from the solution string into
 * _Check_inputNumbers. Each of the seven key handlers writes its note number (1 to 7) into
 * inputNumbers, while _index tracks how much of the tune has been matched in a row. When five
 * notes in a row match, the handler starts Solution and sets _isClear, after which keys only light
 * up and sound. CheckSolution joins the recorded notes into inputValue before calling the base
 * check, unless the god-hand item already put the solution there.
 */
using UnityEngine;
using UnityEngine.UI;

public class Puzzle_Piano : Puzzle
{
    /// <summary>
    /// Tune position the next key press is compared against; it stays between 0 and 4 while notes
    /// are recorded, because reaching 5 sets _isClear.
    /// </summary>
    int _index;

    [SerializeField]
    Image[] Piano_Images;

    string _solutionsString;

    /// <summary>
    /// Set when the tune is completed or the god-hand item is used; from then on key presses skip
    /// note recording.
    /// </summary>
    bool _isClear = false;

    int[] inputNumbers = new int[5];
    /// <summary>
    /// One busy flag per key, set while the key is lit, so taps on that key within the following
    /// second are ignored.
    /// </summary>
    bool[] _Push_PianoButton = new bool[7];
    /// <summary>
    /// Expected note for each of the five tune positions, filled in OnEnable.
    /// </summary>
    int[] _Check_inputNumbers = new int[5];

    [SerializeField]
    protected UI_AskPopup uI_ItemAskPopup;

    /// <summary>
    /// Set when the god-hand popup solves the puzzle, so CheckSolution keeps the inputValue placed
    /// there instead of rebuilding it.
    /// </summary>
    protected bool m_isUseGodHand = false;     

    void OnDisable() 
    { 
        // Background music is muted in OnEnable; this turns it back on only when the user setting
        // has it enabled.
        if(UserData.onBgm) AudioManager.instance.OnBgm(true); 
              
    }

    protected override void OnEnable()
    {
        m_isUseGodHand = false;

        AudioManager.instance.OnBgm(false);

        result_image.gameObject.SetActive(false);

        _index = 0;
        for(int i = 0; i < _Push_PianoButton.Length; i++)
        {
            _Push_PianoButton[i] = false;
        }

        for (int i = 0; i < _Check_inputNumbers.Length; i++)
        {
            _Check_inputNumbers[i] = 0;
        }

        base.OnEnable();
        // Clears inputValue and the entered notes after the base setup, so the attempt starts
        // empty.
        ClearData();

        _solutionsString = GetSolutionString();

        // Each of the first five characters must be a single digit, or int.Parse throws, and a
        // string shorter than five characters throws an index error. For example, "13531" gives
        // expected notes 1,3,5,3,1.
        _Check_inputNumbers[0] = int.Parse(_solutionsString[0].ToString());
        _Check_inputNumbers[1] = int.Parse(_solutionsString[1].ToString());
        _Check_inputNumbers[2] = int.Parse(_solutionsString[2].ToString());
        _Check_inputNumbers[3] = int.Parse(_solutionsString[3].ToString());
        _Check_inputNumbers[4] = int.Parse(_solutionsString[4].ToString());
    }

    protected override bool CheckSolution()
    {
        if (!m_isUseGodHand)
        {
            // _index goes back to 0, so a later press is compared with the tune's first note.
            _index = 0;

            // Appends to the current inputValue, e.g. entered notes {1,3,5,3,1} add "13531";
            // inputValue must be empty beforehand, as ClearData leaves it.
            for (int i = 0; i < inputNumbers.Length; i++)
            {
                inputValue = string.Format("{0}{1}", inputValue, inputNumbers[i]);
            }
        }

        return base.CheckSolution();
    }      

    void ClearData()
    {
        inputValue = string.Empty;

        for(int i = 0; i < inputNumbers.Length; i++)
        {
            inputNumbers[i] = 0;
        }
    }

    /// <summary>
    /// Note 1. When the key is not locked, the note is judged (unless already solved), then the key
    /// lights, its sound plays, and Red unlights it after one second.
    /// </summary>
    public void Piano_Button_Red()         //도
    {
        if (_Push_PianoButton[0] == false)
        {
            if (!_isClear)
            {
                // A wrong note starts a new attempt, with this note as its first when it matches
                // the tune's first note.
                inputNumbers[_index] = 1;

                if(_Check_inputNumbers[_index] == inputNumbers[_index])
                {
                    _index++;
                }

                else
                {
                    // For example, with tune 1,2,3,4,5, pressing 1,2,1 fails at position 2, but 1
                    // equals the first note, so _index becomes 1; pressing 1,2,4 sets it to 0.
                    _index = inputNumbers[_index] == _Check_inputNumbers[0] ? 1 : 0;
                }

                // _index reaching 5 means all five positions matched in a row.
                if (_index > 4)
                {
                    StartCoroutine(Solution());
                    _isClear = true;
                }
            }

            Piano_Images[0].color = Color.white;
            _Push_PianoButton[0] = true;
            AudioManager.instance.Play_PianoSound(0);
            // Invoke looks the callback up by method name, so renaming Red stops the reset without
            // a compile error.
            Invoke("Red", 1f);
        }
    }      

    void Red()
    {
        Piano_Images[0].color = Color.clear;
        _Push_PianoButton[0] = false;
    }

    /// <summary>
    /// Same flow as Piano_Button_Red, with note 2, image and sound index 1, and Orange as the
    /// reset.
    /// </summary>
    public void Piano_Button_Orange()       //레
    {
        if (_Push_PianoButton[1] == false)
        {
            if (!_isClear)
            {
                inputNumbers[_index] = 2;
                if (_Check_inputNumbers[_index] == inputNumbers[_index])
                {
                    _index++;
                }

                else
                {
                    _index = inputNumbers[_index] == _Check_inputNumbers[0] ? 1 : 0;
                }

                if (_index > 4)
                {
                    StartCoroutine(Solution());
                    _isClear = true;
                }
            }
            Piano_Images[1].color = Color.white;
            _Push_PianoButton[1] = true;
            AudioManager.instance.Play_PianoSound(1);
            Invoke("Orange", 1f);
        }
    }     

    void Orange()
    {
        Piano_Images[1].color = Color.clear;
        _Push_PianoButton[1] = false;
    }

    /// <summary>
    /// Same flow with note 3, index 2 and Yellow.
    /// </summary>
    public void Piano_Button_Yellow()      //미
    {
        if (_Push_PianoButton[2] == false)
        {
            if (!_isClear)
            {
                inputNumbers[_index] = 3;
                if (_Check_inputNumbers[_index] == inputNumbers[_index])
                {
                    _index++;
                }

                else
                {
                    _index = inputNumbers[_index] == _Check_inputNumbers[0] ? 1 : 0;
                }

                if (_index > 4)
                {
                    StartCoroutine(Solution());
                    _isClear = true;
                }
            }

            Piano_Images[2].color = Color.white;
            _Push_PianoButton[2] = true;
            AudioManager.instance.Play_PianoSound(2);
            Invoke("Yellow", 1f);
        }
    }     

    void Yellow()
    {
        Piano_Images[2].color = Color.clear;
        _Push_PianoButton[2] = false;
    }

    /// <summary>
    /// Same flow with note 4, index 3 and Green.
    /// </summary>
    public void Piano_Button_Green()       //파
    {
        if (_Push_PianoButton[3] == false)
        {
            if (!_isClear)
            {
                inputNumbers[_index] = 4;
                if (_Check_inputNumbers[_index] == inputNumbers[_index])
                {
                    _index++;
                }

                else
                {
                    _index = inputNumbers[_index] == _Check_inputNumbers[0] ? 1 : 0;
                }

                if (_index > 4)
                {
                    StartCoroutine(Solution());
                    _isClear = true;
                }
            }

            Piano_Images[3].color = Color.white;
        _Push_PianoButton[3] = true;
        AudioManager.instance.Play_PianoSound(3);
        Invoke("Green", 1f);
    }
    }    

    void Green()
    {
        Piano_Images[3].color = Color.clear;
        _Push_PianoButton[3] = false;
    }

    /// <summary>
    /// Same flow with note 5, index 4 and Sky.
    /// </summary>
    public void Piano_Button_Sky()          //솔
    {
        if (_Push_PianoButton[4] == false)
        {
            if (!_isClear)
            {
                inputNumbers[_index] = 5;
                if (_Check_inputNumbers[_index] == inputNumbers[_index])
                {
                    _index++;
                }

                else
                {
                    _index = inputNumbers[_index] == _Check_inputNumbers[0] ? 1 : 0;
                }

                if (_index > 4)
                {
                    StartCoroutine(Solution());
                    _isClear = true;
                }
            }

            Piano_Images[4].color = Color.white;
            _Push_PianoButton[4] = true;
            AudioManager.instance.Play_PianoSound(4);
            Invoke("Sky", 1f);
        }
    }    

    void Sky()
    {
        Piano_Images[4].color = Color.clear;
        _Push_PianoButton[4] = false;
    }

    /// <summary>
    /// Same flow with note 6, index 5 and Blue.
    /// </summary>
    public void Piano_Button_Blue()
    {
        if (_Push_PianoButton[5] == false)
        {
            if (!_isClear)
            {
                inputNumbers[_index] = 6;
                if (_Check_inputNumbers[_index] == inputNumbers[_index])
                {
                    _index++;
                }

                else
                {
                    _index = inputNumbers[_index] == _Check_inputNumbers[0] ? 1 : 0;
                }

                if (_index > 4)
                {
                    StartCoroutine(Solution());
                    _isClear = true;
                }
            }

            Piano_Images[5].color = Color.white;
            _Push_PianoButton[5] = true;
            AudioManager.instance.Play_PianoSound(5);
            Invoke("Blue", 1f);
        }
    }     

    void Blue()
    {
        Piano_Images[5].color = Color.clear;
        _Push_PianoButton[5] = false;
    }

    /// <summary>
    /// Same flow with note 7, index 6 and Purple.
    /// </summary>
    public void Piano_Button_Purple()      //시
    {
        if (_Push_PianoButton[6] == false)
        {
            if (!_isClear)
            {
                inputNumbers[_index] = 7;

                if (_Check_inputNumbers[_index] == inputNumbers[_index])
                {
                    _index++;
                }

                else
                {
                    _index = inputNumbers[_index] == _Check_inputNumbers[0] ? 1 : 0;
                }

                if (_index > 4)
                {
                    StartCoroutine(Solution());
                    _isClear = true;
                }
            }            

            Piano_Images[6].color = Color.white;
            _Push_PianoButton[6] = true;
            AudioManager.instance.Play_PianoSound(6);
            Invoke("Purple", 1f);
        }
    }     

    void Purple()
    {
        Piano_Images[6].color = Color.clear;
        _Push_PianoButton[6] = false;
    }

    public void Use_GodHand()
    {
        uI_ItemAskPopup.Show(AskPopupType.useGodHand, ClickUseGodHand_YesButton, ClickUseGodHand_NoButton);
    }

    void ClickUseGodHand_YesButton()
    {
        // Goes on only when the popup's item check returns true; the solution is then put into
        // inputValue directly, and m_isUseGodHand keeps CheckSolution from overwriting it.
        if(uI_ItemAskPopup.Get_UseItemCount(false))
        {
            m_isUseGodHand = true;
            inputValue = solution.ToString();
            StartCoroutine(Solution());
            _isClear = true;
        }
    }

    void ClickUseGodHand_NoButton()
    {

    }

}
