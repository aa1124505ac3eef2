/// <summary>
/// Creates one shared T on first read of 单例 and returns that same instance afterward.
/// </summary>
public class 单例模式<T> where T : new()
{
    private static T _单例;
    public static T 单例
    {
        get
        {
            if (_单例 == null)
            {
                _单例 = new T();
            }
            return _单例;
        }
    }
}
