/*
 * Loads online parameters once at startup and returns them as strings or ints, looked up by
 * DGParamsType names. Awake starts an async HTTP GET. The callback moves to the main thread and
 * parses the JSON with LitJson, and a good result is cached in PlayerPrefs. An empty reply or a
 * parse error falls back to the cached copy, and built-in defaults are used if nothing usable
 * comes back. Lookups read paramsData, which is assigned only when that callback runs; until then
 * they return the caller's default.
 */
using LitJson;
using UF;
using UnityEngine;

public class DGParamManager : Singleton<DGParamManager>
{
    /// <summary>
    /// The active parameter set, assigned once by the HTTP callback.
    /// </summary>
    DGParamsData paramsData;



    #region 生命周期

    private void Awake()
    {
        InitialParams();
    }

    #endregion



    /// <summary>
    /// 初始化在线参数
    /// </summary>
    void InitialParams()
    {
        HttpUtils.AsyncHttpGet(ParamsDefine.DGPARAMS_URL, null, delegate (string cbString)
        {
            // PlayerPrefs and other Unity APIs must be called on the main thread, so the whole
            // handling is queued there.
            UFThreadLoom.QueueOnMainThread(() =>
            {

                DGParamsData data;
                // An empty reply is treated as a failed request.
                if (cbString == string.Empty)
                {
                    data = GetParamsFromLocal();
                }
                else
                {
                    try
                    {
                        data = JsonMapper.ToObject<DGParamsData>(cbString);
                        if (data != null)
                        {
                            // Only a successfully parsed, non-null reply is cached, so a bad reply
                            // never overwrites the last good copy.
                            SaveParamsToLocal(data);
                        }
                    }
                    catch
                    {
                        // A malformed reply falls back to the last cached copy.
                        data = GetParamsFromLocal();
                    }
                }
                // Null from either the response or the cache leads to the built-in defaults.
                if (data == null)
                {
                    paramsData = GetDefaultParams();
                }
                else
                {
                    paramsData = data;
                }

                var log = "获取在线参数:";
                // Logs every name/value pair of the active set in one line.
                foreach (var item in paramsData.dataList)
                {
                    log += " || " + item.name + " : " + item.value;
                }
                Debug.Log(log);
            });
        });
    }
    /// <summary>
    /// 根据提供的key 获取相应的value
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public string GetParam(DGParamsType pType, string defaultVal = "")
    {
        // Linear scan by enum name: the first matching entry wins, and defaultVal is returned when
        // the name is absent, or when the reply has not arrived yet.
        if (paramsData == null)
        {
            return defaultVal;
        }
        foreach (var item in paramsData.dataList)
        {
            if (item.name == pType.ToString())
            {
                return item.value;
            }
        }
        Debug.Log("在线参数列表中无该值=>" + pType.ToString());
        return defaultVal;
    }
    public int GetParam_Int(DGParamsType pType, int defaultVal = -1)
    {
        int intValue;
        if (paramsData == null)
        {
            return defaultVal;
        }
        foreach (var item in paramsData.dataList)
        {
            if (item.name == pType.ToString())
            {
                // A value that is present but not an integer also returns defaultVal; for example,
                // the default ZYVersion value "1.0" fails int parsing and gives -1.
                if (int.TryParse(item.value, out intValue))
                {
                    return intValue;
                }
                Debug.Log("在线参数格式错误=>" + pType.ToString());
                return defaultVal;
            }
        }
        Debug.Log("在线参数列表中无该值=>" + pType.ToString());
        return defaultVal;
    }
    /// <summary>
    /// 获取默认可用参数
    /// </summary>
    /// <returns></returns>
    DGParamsData GetDefaultParams()
    {
        // Values are stored as strings in the same shape as the online list, so GetParam_Int
        // parses them the same way; InterCount, for example, yields 2.
        DGParamsData data = new DGParamsData();
        data.dataList.Add(new DGParamUnit(DGParamsType.ZYVersion.ToString(), "1.0", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.ZYIrate.ToString(), "1", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.ZYBug.ToString(), "1", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.ZYAdgame.ToString(), "1", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.Inter_UnityAds.ToString(), "1", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.Inter_Admob.ToString(), "1", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.Inter_Vungle.ToString(), "1", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.Video_UnityAds.ToString(), "1", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.Video_Vungle.ToString(), "1", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.ShowBanner.ToString(), "1", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.InterCount.ToString(), "2", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.MiniProgram.ToString(), "0", string.Empty));
        data.dataList.Add(new DGParamUnit(DGParamsType.VerifyMode.ToString(), "1", string.Empty));
        return data;
    }
    /// <summary>
    /// 从本地缓存中获得
    /// </summary>
    /// <returns></returns>
    DGParamsData GetParamsFromLocal()
    {
        var str = PlayerPrefs.GetString(ParamsDefine.DGPARAMS_SAVE_STRING, string.Empty);
        // Reads the JSON that SaveParamsToLocal wrote under the same key.
        DGParamsData dataJson = JsonMapper.ToObject<DGParamsData>(str);
        return dataJson;
    }
    /// <summary>
    /// 保存至本地
    /// </summary>
    /// <param name="pData"></param>
    void SaveParamsToLocal(DGParamsData pData)
    {
        // Serialized and flushed right away so the cache survives a restart.
        string str = JsonMapper.ToJson(pData);
        PlayerPrefs.SetString(ParamsDefine.DGPARAMS_SAVE_STRING, str);
        PlayerPrefs.Save();
    }
}
