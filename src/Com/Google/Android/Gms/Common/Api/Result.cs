/*
 * Declares a result type whose single member returns a Status.
 */
using GooglePlayGames.Android;
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }
}
