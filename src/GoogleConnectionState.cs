/// <summary>
/// Plain integer enums for the game-services plugin, covering connection state, activity results,
/// app-state statuses, requests, logging, leaderboards, achievements, quests and real-time rooms.
/// No logic lives here. The explicit values matter more than the declaration order, because each
/// value is what gets stored, compared or cast. Several enums skip numbers or use negative values,
/// so code must not assume a value range that starts at zero or has no gaps.
/// </summary>
public enum GPConnectionState
{
	STATE_UNCONFIGURED  = 0,
	STATE_DISCONNECTED  = 1,
	STATE_CONNECTING    = 2,
	STATE_CONNECTED     = 3
}

/// <summary>
/// Success is -1, not 0, so a test against zero catches a cancel and not a success.
/// </summary>
public enum GP_GamesActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
	RESULT_APP_MISCONFIGURED = 10004,
	RESULT_LEFT_ROOM		= 10005,
	RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
	RESULT_INVALID_ROOM = 10008
}

/// <summary>
/// The values jump from 7 to 14, and the write and key statuses sit in a separate 2000 range.
/// </summary>
public enum GP_AppStateStatusCodes {
	STATUS_OK = 0,

	STATUS_INTERNAL_ERROR = 1,

	STATUS_CLIENT_RECONNECT_REQUIRED = 2,

	STATUS_NETWORK_ERROR_STALE_DATA = 3,

	STATUS_NETWORK_ERROR_NO_DATA = 4,

	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,

	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,

	STATUS_DEVELOPER_ERROR = 7,

	STATUS_INTERRUPTED = 14,

	STATUS_TIMEOUT = 15,

	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	STATUS_WRITE_SIZE_EXCEEDED = 2001,

	STATUS_STATE_KEY_NOT_FOUND = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}

public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}


public enum GPLogLevel {
	VERBOSE = 0,
	INFO = 1,
	WARNING = 2,
	ERROR = 3
}

/// <summary>
/// The members are declared in descending order, but TODAY is 0 and ALL_TIME is 2, so it is the
/// numeric value that counts.
/// </summary>
public enum GPBoardTimeSpan {
	ALL_TIME = 2,
	WEEK     = 1,
	TODAY    = 0,
}

public enum GPCollectionType {
	GLOBAL = 0,
	FRIENDS = 1,
}

public enum GPAchievementType {
	TYPE_STANDARD    = 0,
	TYPE_INCREMENTAL = 1
}

public enum GPAchievementState {
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN   = 2
}

public enum GP_QuestState {
	STATE_UPCOMING  = 1,
	STATE_OPEN      = 2,
	STATE_ACCEPTED  = 3,
	STATE_COMPLETED = 4,
	STATE_EXPIRED = 5,
	STATE_FAILED    = 6
}

public enum GP_QuestSortOrder {
	SORT_ORDER_RECENTLY_UPDATED_FIRST = 0,
	SORT_ORDER_ENDING_SOON_FIRST      = 1
}

public enum GP_RTM_PackageType {
	RELIABLE = 0,
	UNRELIABLE = 1
}

/// <summary>
/// This has the same 0 and 1 values as GP_RTM_PackageType, so a cast between the two maps Reliable
/// to RELIABLE.
/// </summary>
public enum GP_RTM_MessageType
{
	Reliable   = 0,
	Unreliable = 1
}

/// <summary>
/// The default variant is -1, outside the room statuses, which run from 0 to 3.
/// </summary>
public enum GP_RTM_RoomStatus {
	ROOM_VARIANT_DEFAULT = -1,
	ROOM_STATUS_INVITING = 0,
	ROOM_STATUS_AUTO_MATCHING = 1,
	ROOM_STATUS_CONNECTING = 2,
	ROOM_STATUS_ACTIVE = 3
}

public enum GP_RTM_ParticipantStatus {
	STATUS_NOT_INVITED_YET = 0,
	STATUS_INVITED = 1,
	STATUS_JOINED = 2,
	STATUS_DECLINED = 3,
	STATUS_LEFT = 4,
	STATUS_FINISHED = 5,
	STATUS_UNRESPONSIVE = 6
}
