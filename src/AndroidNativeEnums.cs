/*
 * Enums for native Android options and results, plus the game's error message kinds.
 */
using UnityEngine;

public enum AN_Bool {
	/// <summary>
	/// Yes is 0 and No is 1, the reverse of a bool cast to int.
	/// </summary>
	Yes,
	No
}


public enum AN_CameraCaptureType {
	Thumbnail,
	FullSizePhoto
}


public enum AN_InAppType {
	Consumable,
	NonConsumable,
	Subscription
}


public enum AN_LicenseRequestResult {
	RESULT_LICENSED,
	RESULT_RETRY,
	RESULT_NOT_LICENSED,
	ERROR_CHECK_IN_PROGRESS,
	ERROR_INVALID_PACKAGE_NAME,
	ERROR_INVALID_PUBLIC_KEY,
	ERROR_MISSING_PERMISSION,
	ERROR_NON_MATCHING_UID,
	ERROR_NOT_MARKET_MANAGED,
	ERROR_UNKNOWN,
}
public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE,

}


public enum AN_PlusBtnSize {
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}
public enum AN_SoomlaEventType {
	/// <summary>
	/// Events are numbered 1 to 4, so 0 is not a valid event.
	/// </summary>
	SOOMLA_EVENT_STARTED = 1,
	SOOMLA_EVENT_FINISHED  = 2,
	SOOMLA_EVENT_CNACELED = 3,
	SOOMLA_EVENT_FAILED = 4
}

public enum AN_SoomlaSocialProvider {

	FACEBOOK = 1,
	TWITTER = 2,
	GOOGLE = 3,
	INSTAGRAM = 4

}


/// <summary>
/// Numbers start at 2, so 0 and 1 match no member.
/// </summary>
public enum ErrorMsgType{
    ServerError = 2,
    ConnectionTimeout=3,
    FacebookError=4,
    CalbeviaUserNotFound=5,
    RankingEndedConnect = 6
}
