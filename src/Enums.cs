/*
 * Enumerations for fire modes, ad networks, store markets, control schemes and game screen
 * locations.
 */
using UnityEngine;

public enum FireMode
{
	DEFAULT,
	BURST,
	BUCKSHOT
}

public enum Ads
{
	UnityAds,
	AdColony,
	Chartboost
}

public enum Market 
{

	GooglePlay,
	Amazon,
	AppStore

}
public enum ControllType
{
	Mobile,
	Keyboard
}

public enum Location
{
    MainMenu,
    Garage,
    Loading,
    Pause,
    MissionEnd,
    InGame
}
