/*
 * Describes a loadable resource by its path, its type name, and how many copies to create ahead of
 * time for an object pool. Init gets an instance from ObjectFactory and writes the three fields
 * directly. cacheCount defaults to 0.
 */
using GameCore;

/// <summary>
/// 资源类型
/// </summary>
public class ResType {

    /// <summary>
    /// 资源路径
    /// </summary>
    private string path;
    public string Path
    {
        get
        {
            return path;
        }

        set
        {
            path = value;
        }
    }

    /// <summary>
    /// 资源类型名
    /// </summary>
    private string type;
    public string Type
    {
        get
        {
            return type;
        }

        set
        {
            type = value;
        }
    }

    /// <summary>
    /// 资源预加载缓存数量（对象池）
    /// </summary>
    private int cacheCount;
    public int CacheCount
    {
        get
        {
            return cacheCount;
        }

        set
        {
            cacheCount = value;
        }
    }

    public static ResType Init(string path, string type, int cacheCount = 0)
    {
        // All three fields are assigned below, whatever the instance from ObjectFactory already
        // held.
        ResType res = ObjectFactory<ResType>.NewInstance();
        res.path = path;
        res.type = type;
        res.cacheCount = cacheCount;
        return res;
    }
}
