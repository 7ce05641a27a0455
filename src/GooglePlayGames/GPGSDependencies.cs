/*
 * Declares the callback shape for reporting a progress value for an id, with a completion callback
 * that receives a success flag.
 */
using System;


namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
