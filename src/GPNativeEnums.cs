/// <summary>
/// Enums for update prompts and for social, ad, leaderboard, match and achievement plugin options
/// and status codes; AskUpdateEnum tells whether an update is not needed, required or optional.
/// Several enums set numbers by hand that differ from listing order or from look-alike enums, so
/// values should be compared by name, not cast across types.
/// </summary>
public enum AskUpdateEnum{
	None,
	RequiredUpdateGame,
	OptionalUpdateGame
}


public enum FBAppRequestActionType {
    Send,
    AskFor,
    Turn,
    Undefined
}



public enum FBAppRequestState {
    Pending,
    Deleted
}

public enum FacebookProfileImageSize {
    large,
    normal,
    small,
    square
}

/// <summary>
/// Starts at 1, so default(FacebookState), which is 0, is not a named state.
/// </summary>
public enum FacebookState {
	NotInitialized = 1,
	IsInitializing,
	Initialized,
    LoadedFbData
}
/// <summary>
/// BANNER is 1, so the default value 0 names no size.
/// </summary>
public enum GADBannerSize {
	BANNER = 1,
	SMART_BANNER,
	FULL_BANNER,
	LEADERBOARD,
	MEDIUM_RECTANGLE,
}

public enum GADInAppResolution {
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED
}
public enum GK_CollectionType {
    /// <summary>
    /// GLOBAL is 1 and FRIENDS is 0, the reverse of GPCollectionType, so do not cast one to the
    /// other.
    /// </summary>
    GLOBAL=1,
    FRIENDS=0
}


public enum GK_InviteRecipientResponse {
    Accepted,
    Declined,
    Failed,
    Incompatible,
    UnableToConnect,
    NoAnswer
}



public enum GK_MatchSendDataMode  {
    RELIABLE,
    UNRELIABLE
}



public enum GK_MatchType {
    TurnBased,
    RealTime
}


public enum GK_PhotoSize {
    GKPhotoSizeSmall,
    GKPhotoSizeNormal
}


public enum GK_PlayerConnectionState {
    Unknown,
    Connected,
    Disconnected
}


public enum GK_TimeSpan {
    /// <summary>
    /// Numbers run backwards from listing order: TODAY is 0 and ALL_TIME is 2, the same values
    /// GPBoardTimeSpan uses.
    /// </summary>
    ALL_TIME=2,  
    WEEK=1,
    TODAY=0

}


public enum GK_TurnBasedMatchOutcome {
    None,       
    Quit,       
    Won,        
    Lost,       
    Tied,       
    TimeExpired,
    First,      
    Second,     
    Third,      
    Fourth      
}


public enum GK_TurnBasedMatchStatus {
    Unknown,    
    Open,       
    Ended,      
    Matching 
}


public enum GK_TurnBasedParticipantStatus  {
    Unknown,    
    Invited,    
    Declined,   
    Matching,   
    Active,     
    Done      
}


public enum GPAchievementState  {
    STATE_UNLOCKED,
    STATE_REVEALED,
    STATE_HIDDEN,
}


public enum GPAchievementType {
    TYPE_STANDARD,
    TYPE_INCREMENTAL,
}


public enum GPBoardTimeSpan {
    ALL_TIME=2,  
    WEEK=1,
    TODAY=0
}


public enum GPCollectionType {
    GLOBAL,
    FRIENDS
}


public enum GPConnectionState {
    STATE_UNCONFIGURED,
    STATE_DISCONNECTED, 
    STATE_CONNECTING, 
    STATE_CONNECTED,
}


public enum GPGameRequestType {
    TYPE_GIFT=1,
    TYPE_WISH=2,
}


public enum GPLogLevel {
    VERBOSE, 
    INFO,
    WARNING,
    ERROR
}


public enum GP_AppStateStatusCodes {


    /// <summary>
    /// STATUS_OK is 0 and the unnumbered codes run on to STATUS_DEVELOPER_ERROR at 7; 8 to 13 are
    /// unused, then 14, 15 and 2000 to 2003 are set by hand.
    /// </summary>
    STATUS_OK,


    STATUS_INTERNAL_ERROR,
    STATUS_CLIENT_RECONNECT_REQUIRED,
    STATUS_NETWORK_ERROR_STALE_DATA,
    STATUS_NETWORK_ERROR_NO_DATA,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED,

    STATUS_NETWORK_ERROR_OPERATION_FAILED,


    STATUS_DEVELOPER_ERROR,

 
    STATUS_INTERRUPTED =  14,
    STATUS_TIMEOUT =  15,


    STATUS_WRITE_OUT_OF_DATE_VERSION =  2000,
    STATUS_WRITE_SIZE_EXCEEDED =  2001,
    STATUS_STATE_KEY_NOT_FOUND =  2002,
    STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}




public enum GP_GamesActivityResultCodes {
    /// <summary>
    /// -1, 0 and 1 match the Android activity results; the game-specific codes run from 10001 to
    /// 10008.
    /// </summary>
    RESULT_OK=-1,
    RESULT_CANCELED=0,
    RESULT_FIRST_USER=1,
    RESULT_RECONNECT_REQUIRED=10001,
    RESULT_SIGN_IN_FAILED=10002,
    RESULT_LICENSE_FAILED=10003,
    RESULT_APP_MISCONFIGURED=10004,
    RESULT_LEFT_ROOM=10005,
    RESULT_NETWORK_FAILURE=10006,
    RESULT_SEND_REQUEST_FAILED=10007,
    RESULT_INVALID_ROOM=10008
}
