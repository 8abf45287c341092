/*
 * Lists four scene identifiers as a serializable enum.
 */
using UnityEngine;

namespace RALNEDEX{
	[System.Serializable]
	public enum OGScene{
		INIT,
		GARAGE,
		SNOW,
		PRELOADER
	}

}
