/*
 * Attendance panel with rewards for days 1 to 7. Each day's button has an active child that marks
 * the next claimable day and a second child that marks claimed days. On enable, the panel marks
 * claimed days and the current day from AttendanceManager. A click only claims the day right after
 * the claimed count, and only while attendance is open today. Claiming gives that day's reward,
 * records the attendance, locks the button and calls a handler that refreshes the scene's alert
 * mark.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_Attendance : UI
{
    [SerializeField]
    private Button[] reward_buttons;
    private GameObject[] active_image_objs;
    private GameObject[] get_image_objs;

    public static vv_Handler attendanceAlram_handler;
    void Awake()
    {
        // The arrays are sized by MAX_ATTENDANCE_DAY but filled by button count, so there must be
        // no more buttons than that value.
        active_image_objs = new GameObject[AttendanceManager.MAX_ATTENDANCE_DAY];
        get_image_objs = new GameObject[AttendanceManager.MAX_ATTENDANCE_DAY];
        for (int i = 0; i < reward_buttons.Length; i++)
        {
            // Each button needs the active mark as child 0 and the claimed mark as child 1.
            active_image_objs[i] = reward_buttons[i].transform.GetChild(0).gameObject;
            get_image_objs[i] = reward_buttons[i].transform.GetChild(1).gameObject;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (AttendanceManager.instance.IsCanAttendance() == true)
        {
            // After all seven days are claimed, the next eligible visit clears the count, unlocks
            // every button and takes off the old cycle's marks.
            if (AttendanceManager.instance.IsMaxAttendance())
            {
                AttendanceManager.instance.ResetAttendanceDay();
                for (int i = 0; i < reward_buttons.Length; i++)
                {
                    reward_buttons[i].interactable = true;
                    get_image_objs[i].SetActive(false);
                    active_image_objs[i].SetActive(false);
                }
            }

            for (int i = 0; i < AttendanceManager.instance.GetAttendanceDay(); i++)
            {
                reward_buttons[i].interactable = false;
                get_image_objs[i].SetActive(true);
            }
            // The index equals the claimed count, so with 2 days claimed the third button (index
            // 2) is highlighted.
            active_image_objs[AttendanceManager.instance.GetAttendanceDay()].SetActive(true);
        }
        else
        {
            // When today is already claimed, the last claimed day stays highlighted instead.
            active_image_objs[AttendanceManager.instance.GetAttendanceDay() - 1].SetActive(true);
            for (int i = 0; i < AttendanceManager.instance.GetAttendanceDay(); i++)
            {
                reward_buttons[i].interactable = false;
                get_image_objs[i].SetActive(true);
            }
        }

        AdsManager.instance.ShowBanner();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        AdsManager.instance.HideBanner();
    }

    public void ClickRewardButton(int day)
    {
        // Example: with 3 days claimed, only day 4 is accepted; day 5, or a second tap on day 4,
        // does nothing.
        if (AttendanceManager.instance.IsCanAttendance() == true && AttendanceManager.instance.GetAttendanceDay() + 1 == day)
        {
            AudioManager.instance.Play_DayReward_Sound();
            GetAttendanceReward(day);
            AttendanceManager.instance.Attendance();
            reward_buttons[day - 1].interactable = false;
            get_image_objs[day - 1].SetActive(true);
            // This is called with no null check, so it must be assigned first;
            // StageSelectSceneManager.Start assigns it.
            attendanceAlram_handler();
        }
    }

    private void GetAttendanceReward(int day)
    {
        // A day outside 1 to 7 gives no reward.
        switch (day)
        {
            case 1:
                UserData.coin += 2;
                break;
            case 2:
                UserData.ticket++;
                break;
            case 3:
                UserData.shield++;
                break;
            case 4:
                UserData.coin += 3;
                break;
            case 5:
                UserData.sherlock++;
                break;
            case 6:
                UserData.coin += 5;
                break;
            case 7:
                UserData.godHand++;
                break;
        }
    }
}
