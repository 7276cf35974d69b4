using System;

/// <summary>
/// Daily attendance over UserData.attendanceData, which saves every change: one day a calendar
/// day, seven days a cycle.
/// </summary>
public class AttendanceManager
{
    public const int MAX_ATTENDANCE_DAY = 7;

    private static AttendanceManager _instance;
    public static AttendanceManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AttendanceManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// True when the last attendance was before today.
    /// </summary>
    public bool IsCanAttendance()
    {
        return UserData.attendanceData.lastAttendance_dateTime.Date < DateTime.Today;
    }

    public int GetAttendanceDay()
    {
        return UserData.attendanceData.attendanceDay;
    }

    public bool IsMaxAttendance()
    {
        return GetAttendanceDay() >= MAX_ATTENDANCE_DAY;
    }

    public void ResetAttendanceDay()
    {
        AttendanceData attendanceData = UserData.attendanceData;
        attendanceData.attendanceDay = 0;
        UserData.attendanceData = attendanceData;
    }

    /// <summary>
    /// Takes one day more, dated today.
    /// </summary>
    public void Attendance()
    {
        AttendanceData attendanceData = UserData.attendanceData;
        attendanceData.attendanceDay++;
        attendanceData.lastAttendance_dateTime = DateTime.Today;
        UserData.attendanceData = attendanceData;
    }
}
