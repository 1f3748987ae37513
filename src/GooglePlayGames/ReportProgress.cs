/*
 * Delegate that reports progress for an ID and answers through a bool callback.
 */
namespace GooglePlayGames
{
    using System;

    internal delegate void ReportProgress(string id,
        double progress, System.Action<bool> callback);
}
