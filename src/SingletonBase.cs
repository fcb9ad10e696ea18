/// <summary>
/// Plain (non-MonoBehaviour) singleton. Instance is created on first use and never calls Init;
/// whoever owns the startup order calls Init itself.
/// </summary>
public class SingletonBase<T> where T : new()
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new T();
            }
            return s_Instance;
        }
    }

    public virtual void Init()
    {
    }
}
