/// <summary>
/// Plain integer enums for several plugins, covering post results, gender, activity results,
/// purchase resolutions, image sizes, ad banner sizes and screen positions. The explicit values are
/// what get passed and compared.
/// </summary>
public enum InstagramPostResult{
	RESULT_OK = 0,                  
	NO_APPLICATION_INSTALLED = 1, 
	USER_CANCELLED = 2,  			  
	SYSTEM_VERSION_ERROR = 3, 		  
	INTERNAL_EXCEPTION = 4  
}

public enum GoogleGender {
	Unknown = 0,
	Male = 1,
	Female = 2
}

/// <summary>
/// As with the games result codes, -1 means success and 0 means cancelled.
/// </summary>
public enum AdroidActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}

public enum GADInAppResolution
{
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3
}

public enum FacebookProfileImageSize {
	large = 0,
	normal = 1,
	small = 2,
	square = 3
}

public enum GADBannerSize {
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
}

/// <summary>
/// The positions form a 3x3 grid in row order, so the value is row times 3 plus column. For
/// example, LowerRight is 2*3+2 = 8.
/// </summary>
public enum ScreenPosition {
	UpperLeft = 0,
	UpperMiddle = 1,
	UpperRight = 2,
	Left = 3,
	Middle = 4,
	Right = 5,
	LowerLeft = 6,
	LowerMiddle = 7,
	LowerRight = 8
}
