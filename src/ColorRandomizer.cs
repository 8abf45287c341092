/*
 * Each time the object is enabled, it takes a random color from the scene's RandomColorsHolder, if
 * one exists.
 */
using UnityEngine;

[RequireComponent(typeof(CarColorChanger))]
public class ColorRandomizer : MonoBehaviour
{
	void OnEnable()
	{
		RandomColorsHolder holder = FindObjectOfType<RandomColorsHolder>();

		if (holder)
		{
			GetComponent<CarColorChanger>().SetColor(holder.GetRandomColor());
		}
	}
}
