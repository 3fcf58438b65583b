public class HeroManager
{
    /// <summary>
    /// Shared lock object that guards only the first creation of the single manager.
    /// </summary>
    private static readonly object lockHelper = new object();

    private static HeroManager instance = null;

    private HeroManager()
    {
        cacheMap = new System.Collections.Generic.Dictionary<int, HeroBase>();
    }

    public static HeroManager Instance
    {
        get
        {
            // The outer test skips locking once the manager exists; the inner test stops a thread
            // that waited on the lock from building a second manager.
            if (instance == null)
            {
                lock (lockHelper)
                {
                    if (instance == null)
                    {
                        instance = new HeroManager();
                    }
                }
            }
            return instance;
        }

        private set { }
    }

    /// <summary>
    /// Keyed by hero type number, each type maps to one hero object that is built on its first
    /// request and reused afterwards.
    /// </summary>
    private System.Collections.Generic.IDictionary<int, HeroBase> cacheMap;

    /// <summary>
    /// Returns the cached hero for the type, building and storing it on the first call, so repeated
    /// calls with the same type get the same object.
    /// </summary>
    public HeroBase GetHeroInfo(int _heroType)
    {
        if (!cacheMap.ContainsKey(_heroType))
        {
            if (_heroType == GameLogicNew.RoleLogicNew.HeroType.BHSon)
            {
                cacheMap.Add(_heroType, new BHSon());
            }
            else if (_heroType == GameLogicNew.RoleLogicNew.HeroType.BHFather)
            {
                cacheMap.Add(_heroType, new BHFather());
            }
            else if (_heroType == GameLogicNew.RoleLogicNew.HeroType.BHMother)
            {
                cacheMap.Add(_heroType, new BHMother());
            }
            else if (_heroType == GameLogicNew.RoleLogicNew.HeroType.Sugar)
            {
                cacheMap.Add(_heroType, new Sugar());
            }
            else if (_heroType == GameLogicNew.RoleLogicNew.HeroType.XiaoMing)
            {
                cacheMap.Add(_heroType, new XiaoMing());
            }
            else if (_heroType == GameLogicNew.RoleLogicNew.HeroType.MeiXian)
            {
                cacheMap.Add(_heroType, new MeiXian());
            }
            else if (_heroType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan)
            {
                cacheMap.Add(_heroType, new IronFaceMan());
            }
            else if (_heroType == GameLogicNew.RoleLogicNew.HeroType.Panada)
            {
                cacheMap.Add(_heroType, new Panada());
            }
            else
            {
                // No entry is added for an unmatched type, so the lookup below throws
                // KeyNotFoundException after this log.
                UnityEngine.Debug.LogError("HeroType Error: " + _heroType);
            }
        }
        // A type that was cached earlier is found here without building a new object.
        return cacheMap[_heroType];
    }
}
