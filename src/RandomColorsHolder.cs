/*
 * Picks one of the configured colors when the array is non-empty. Otherwise it makes a fully
 * opaque color with random red, green and blue.
 */
using UnityEngine;

public class RandomColorsHolder : MonoBehaviour
{
	public Color[] colors = new Color[0];

	public Color GetRandomColor()
	{
		if (colors.Length > 0)
		{
			return colors[Random.Range(0, colors.Length)];
		}
		else
		{
			return new Color(Random.Range(0f, 1f),
							 Random.Range(0f, 1f),
							 Random.Range(0f, 1f), 1);
		}
	}
}
