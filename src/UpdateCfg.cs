/*
 * Base class for the loaders, holding two static mode flags; native true with
 * AnalogMobileEnvironment false selects Resources loading.
 */
using UnityEngine;

public class UpdateCfg : MonoBehaviour
{
    //设置加载模型的方式，true:使用Resources.Load()加载prefab,
    //false:模拟正式环境,使用AssetBundle加载Prefab资源,用于生成AB包
    public static bool native = false;
    //用于模拟模拟真机环境，这样可以使用native=true，将项目打成真机项目，
    //先将项目在真机运行一遍，生成更新资源包
    public static bool AnalogMobileEnvironment = false;
}
