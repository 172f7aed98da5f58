// Stand-in for UnityEngine.SocialPlatforms: the local-user interfaces that Social.localUser returns.
namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(System.Action<bool> callback);
    }
}
