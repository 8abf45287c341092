/*
 * Shows this object only when AdsManager targets GooglePlay and hides it for other stores. Without
 * an AdsManager the object is left as it is.
 */
using UnityEngine;

public class ButtonDisabler : MonoBehaviour
{
	void Start()
	{
		if (AdsManager.Instance)
		{
			if (AdsManager.Instance.market == Market.GooglePlay)
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}

	void Update()
	{
	}
}
