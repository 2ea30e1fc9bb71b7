// Stand-in for Unity's social API (UnityEngine.SocialPlatforms): the local user and achievement interfaces,
// and their in-memory implementations (UnityEngine.SocialPlatforms.Impl) used by the Social stand-in.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    // The player on this machine: signing in always succeeds.
    public class LocalUser : ILocalUser
    {
        public string userName { get { return "Local player"; } }
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Social: " + userName + " signed in");
            callback(true);
        }
    }

    public class Achievement : IAchievement
    {
        public string id { get; set; }
        public double percentCompleted { get; set; }

        public Achievement(string id, double percentCompleted)
        {
            this.id = id;
            this.percentCompleted = percentCompleted;
        }
    }
}
