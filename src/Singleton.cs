using System;

/// <summary>
/// The one shared instance of a plain class, made on first use, also through a private constructor.
/// </summary>
public class Singleton<T> where T : class
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return instance;
        }
    }
}
