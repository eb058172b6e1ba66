// Stand-in for the platform sign-in service: never signed in unless a test's own SetLogin says so.
public class PlatformManager
{
    public enum INAPPTYPE { Goggle_Ios, OnStore }

    internal static PlatformManager instance_;

    public static PlatformManager Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new PlatformManager();
            return instance_;
        }
    }

    public INAPPTYPE InappType = INAPPTYPE.Goggle_Ios;
    bool bLogin;

    public bool GetLogin()
    {
        return bLogin;
    }

    /// <summary>Test hook: signs in or out.</summary>
    public void SetLogin(bool _state)
    {
        bLogin = _state;
    }
}
