using UnityEngine;
using ChartboostSDK;

namespace ChartboostSDK
{
	public enum CBLevelType
	{
		/// <summary>
		/// Starting at 1 numbers the members 1 to 5, as the notes beside them say, so their order
		/// must not change.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,	// 1 - The player reached a new stage or came to the first level in an area.
		CURRENT_AREA,				// 2 - The player reached a new area.
		CHARACTER_LEVEL,			// 3 - The player increased their character's overall level.
		OTHER_SEQUENTIAL,			// 4 - The player completed a sequential stage/level/round via a means other than using an in-game currency.
		OTHER_NONSEQUENTIAL			// 5 - Anything that isn't a sequential activity or which uses an in-game currency.
	}

	public enum CBStatusBarBehavior
	{
		/// <summary>
		/// The behaviours differ per platform, as noted on each member.
		/// </summary>
		Ignore,		// Ignore Android navigation buttons and iOS status bar entirely.
		RespectButtons, // On Android devices, show navigation buttons. On iOS, status bar is ignored.
		Respect		// On Android, show navigation buttons. On iOS, show status bar. This is the default. 
	}

	public enum CBClickError 
	{
		/// <summary>
		/// These are the reasons a click on an ad can fail.
		/// </summary>
		UriInvalid,			// This error is triggered when an invalid target uri is specified.
		UriUnrecognized,	// This error is triggered when the click action is not handled by this app.
		AgeGateFailure,		// This error is triggered when the age gate alert was dismissed.
		Internal			// This error is triggered when a specialized error has occurred.
	}
}
