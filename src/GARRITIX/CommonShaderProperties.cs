/*
 * Names shader texture properties as a serializable enum, with an extra Other member.
 */
using UnityEngine;

namespace GARRITIX
{
	[System.Serializable]
	public enum CommonShaderProperties
	{
		_MainTex,
		_BumpMap,
		_Cube,
		_DecalTex,
		_Detail,
		_ParallaxMap,
		Other
	}
}
