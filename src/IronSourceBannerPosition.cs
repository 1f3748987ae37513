/*
 * Names the banner positions, with top as 1 and bottom as 2.
 */
using UnityEngine;

public enum IronSourceBannerPosition {
	TOP = 1,
	BOTTOM = 2,
}
