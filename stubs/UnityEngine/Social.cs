// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms and .Impl): calls
// are answered by the active platform, which a plug-in such as Google Play Games sets.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>A signed-in or signed-out player; the platform decides how sign-in answers.</summary>
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; protected set; }

        public virtual void Authenticate(Action<bool> callback)
        {
            callback(authenticated);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}
