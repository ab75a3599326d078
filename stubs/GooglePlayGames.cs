// Stand-in for the Google Play Games plug-in: PlayGamesPlatform as Social's active platform, with no
// Google service behind it. Sign-in succeeds, each leaderboard keeps the highest score reported to it,
// and the leaderboard screen is written to the log.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace GooglePlayGames.BasicApi
{
    public enum SignInStatus
    {
        Success,
        Canceled,
        InternalError
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : LocalUser
    {
        public SignInStatus status = SignInStatus.Success;

        public override void Authenticate(Action<bool> callback)
        {
            authenticated = status == SignInStatus.Success;
            // Calls back at once with no sign-in flow. The real plug-in signs in through Google
            // Play services and answers when that finishes.
            callback(authenticated);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        readonly PlayGamesLocalUser _localUser = new PlayGamesLocalUser();
        readonly Dictionary<string, long> _scores = new Dictionary<string, long>();

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_scores.TryGetValue(board, out long kept) || kept < score)
            {
                _scores[board] = score;
            }
            // The callback always gets true, even when a lower score is not kept. The real plug-in
            // reports the result of its request to the Play Games service.
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var pair in _scores)
            {
                Debug.Log(string.Format("leaderboard {0}: {1}", pair.Key, pair.Value));
            }
        }
    }
}

namespace GooglePlayGames.Native.Cwrapper
{
    public static class CommonErrorStatus
    {
        public enum ResponseStatus
        {
            Valid = 1,
            ValidButStale = 2,
            ErrorLicenseCheckFailed = -1,
            ErrorInternal = -2,
            ErrorNotAuthorized = -3,
            ErrorTimeout = -5
        }
    }

    /// <summary>
    /// Stands in for the native library's video functions: a response pointer is a GCHandle to a
    /// CaptureCapabilitiesResponse, which these functions read and release.
    /// </summary>
    public static class VideoManager
    {
        public class CaptureCapabilitiesResponse
        {
            public CommonErrorStatus.ResponseStatus status;
            public IntPtr videoCapabilities;
            public int disposeCount;
        }

        static CaptureCapabilitiesResponse Read(System.Runtime.InteropServices.HandleRef self)
        {
            return (CaptureCapabilitiesResponse)System.Runtime.InteropServices.GCHandle.FromIntPtr(self.Handle).Target;
        }

        public static void VideoManager_GetCaptureCapabilitiesResponse_Dispose(System.Runtime.InteropServices.HandleRef self)
        {
            // Freeing the handle here stands in for the native library releasing the response. The
            // count records how many times this happened.
            Read(self).disposeCount++;
            System.Runtime.InteropServices.GCHandle.FromIntPtr(self.Handle).Free();
        }

        public static CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(System.Runtime.InteropServices.HandleRef self)
        {
            return Read(self).status;
        }

        public static IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(System.Runtime.InteropServices.HandleRef self)
        {
            return Read(self).videoCapabilities;
        }
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>Holds a native pointer and releases it once, through CallDispose.</summary>
    public abstract class BaseReferenceHolder : IDisposable
    {
        System.Runtime.InteropServices.HandleRef _self;
        bool _disposed;

        public BaseReferenceHolder(IntPtr pointer)
        {
            _self = new System.Runtime.InteropServices.HandleRef(this, pointer);
        }

        protected abstract void CallDispose(System.Runtime.InteropServices.HandleRef selfPointer);

        public System.Runtime.InteropServices.HandleRef SelfPtr()
        {
            return _self;
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                CallDispose(_self);
            }
        }
    }

    public class NativeVideoCapabilities : BaseReferenceHolder
    {
        NativeVideoCapabilities(IntPtr pointer)
            : base(pointer)
        {
        }

        /// <summary>The stand-in's capabilities own nothing native to release.</summary>
        protected override void CallDispose(System.Runtime.InteropServices.HandleRef selfPointer)
        {
        }

        public static NativeVideoCapabilities FromPointer(IntPtr pointer)
        {
            return pointer.Equals(IntPtr.Zero) ? null : new NativeVideoCapabilities(pointer);
        }
    }
}
