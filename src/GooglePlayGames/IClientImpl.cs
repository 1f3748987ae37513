/*
 * Declares platform hooks: player stats fetched through a raw native client pointer with a
 * status-and-stats callback, popup gravity, and creation of token clients and of a platform
 * configuration built from a client configuration.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
		void GetPlayerStats(IntPtr apiClientPtr,
				System.Action<CommonStatusCodes, PlayerStats> callback);

		void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

		TokenClient CreateTokenClient(bool reset);

		PlatformConfiguration CreatePlatformConfiguration(
				PlayGamesClientConfiguration clientConfig);
	}
}
