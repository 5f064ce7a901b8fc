/*
 * Supplies the parameter-service URL, taking the DGPARAMS_URL environment variable first and a
 * built-in default otherwise, plus the save key "DGParams".
 */
using UnityEngine;
using LitJson;
public class ParamsDefine {
	public static string DGPARAMS_URL{ get{   //DG_params
			string url = System.Environment.GetEnvironmentVariable("DGPARAMS_URL");
			// An empty variable counts as unset.
			if (!string.IsNullOrEmpty(url)) return url;
			return "http://gameserver.example:7070/gameserver/app/v1/gameParam/YOUR_APP_ID";
		}
	}
	public const string DGPARAMS_SAVE_STRING = "DGParams";
}
