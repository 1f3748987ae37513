/*
 * Names banner sizes by number; the tablet banner is marked obsolete.
 */
using UnityEngine;
using System;

public enum IronSourceBannerSize {
	BANNER = 1,
	LARGE_BANNER = 2,
	RECTANGLE_BANNER = 3,
	[Obsolete]
	TABLET_BANNER = 4,
	SMART_BANNER = 5,
}
