/*
 * Enums for Android activity results, camera image formats, dialog outcomes and months.
 */
using UnityEngine;

public enum AdroidActivityResultCodes
{
    RESULT_OK = -1,
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1
}

public enum AndroidCameraImageFormat {
	JPG,
	PNG
}

public enum AndroidDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
/// <summary>
/// Months count from zero, so JANUARY is 0 and DECEMBER is 11.
/// </summary>
public enum AndroidMonth  {
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
}
