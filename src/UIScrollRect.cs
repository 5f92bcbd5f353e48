using UnityEngine;
using UnityEngine.UI;

public class UIScrollRect : ScrollRect
{
	/// <summary>
	/// The page the scroll view was moved to: 0 at the left end, childCount - 1 at the right end.
	/// </summary>
	public int ChoosePage
	{
		get { return Mathf.RoundToInt(horizontalNormalizedPosition * (content.childCount - 1)); }
	}
}
